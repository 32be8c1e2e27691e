namespace UnityEngine.UI
{
	/// <summary>
	/// a stretched grid layout group, children automatically stretch to the size of the parent
	/// use stretch direction to specify in which axis the stretching happens
	/// the children will keep to their ration, but fill the whole parent it can
	/// </summary>
	[AddComponentMenu("Layout/Stretched Grid Layout Group", 152)]
	public class StretchGridLayoutGroup : LayoutGroup
	{
		/// <summary>
		/// Which corner is the starting corner of the grid.
		/// </summary>
		public enum Corner
		{
			/// <summary>
			/// Upper Left corner.
			/// </summary>
			UpperLeft = 0,
			/// <summary>
			/// Upper Right corner.
			/// </summary>
			UpperRight = 1,
			/// <summary>
			/// Lower Left corner.
			/// </summary>
			LowerLeft = 2,
			/// <summary>
			/// Lower Right corner.
			/// </summary>
			LowerRight = 3
		}

		/// <summary>
		/// Which axis to stretch
		/// </summary>
		public enum StretchAxis
		{
			/// <summary>
			/// Stretch along the X axis
			/// </summary>
			X = 0,
			/// <summary>
			/// Stretch along the Y axis
			/// </summary>
			Y = 1,
			/// <summary>
			/// Stretch in both directions, behaves like a normal grid in this case
			/// </summary>
			Both = 2
		}

		/// <summary>
		/// Which axis to prioritize when using a flexible layout.
		/// </summary>
		public enum Axis
		{
			/// <summary>
			/// Prioritize on the Horizontal axis.
			/// </summary>
			Horizontal = 0,
			/// <summary>
			/// Prioritize on the Vertical axis.
			/// </summary>
			Vertical = 1
		}

		/// <summary>
		/// Constraint options for the grid.
		/// </summary>
		public enum Constraint
		{
			/// <summary>
			/// No constraint / flexible. The element width will be set.
			/// </summary>
			Flexible = 0,
			/// <summary>
			/// Constrain to a fixed number of columns.
			/// </summary>
			FixedColumnCount = 1,
			/// <summary>
			/// Constrain to a fixed number of rows.
			/// </summary>
			FixedRowCount = 2
		}

		[SerializeField]
		protected Corner m_StartCorner = Corner.UpperLeft;

		/// <summary>
		/// The corner where the first cell is located in the grid.
		/// </summary>
		public Corner startCorner { get { return m_StartCorner; } set { SetProperty(ref m_StartCorner, value); } }

		[SerializeField]
		protected Axis m_StartAxis = Axis.Horizontal;

		/// <summary>
		/// Which axis should cells be placed along first.
		/// </summary>
		/// <remarks>
		/// When startAxis is set to Horizontal, an entire row will be filled out before proceeding to the next row.
		/// When startAxis is set to Vertical, an entire column will be filled out before proceeding to the next column.
		/// </remarks>
		public Axis startAxis { get { return m_StartAxis; } set { SetProperty(ref m_StartAxis, value); } }

		[SerializeField]
		protected Vector2 m_CellSize = new Vector2(100, 100);

		/// <summary>
		/// The size to use for each cell in the grid.
		/// </summary>
		public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }

		[SerializeField]
		protected Vector2 m_Spacing = Vector2.zero;

		/// <summary>
		/// The spacing to use between layout elements in the grid on both axises.
		/// </summary>
		public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }

		[SerializeField]
		protected Constraint m_Constraint;

		/// <summary>
		/// The constraint to use on the amount of rows and columns in the grid.
		/// </summary>
		public Constraint constraint { get { return m_Constraint; } set { SetProperty(ref m_Constraint, value); } }

		[SerializeField]
		protected int m_ConstraintCount = 2;

		/// <summary>
		/// The count to constraint to if using one of the constrained layouts.
		/// </summary>
		public int constraintCount { get { return m_ConstraintCount; } set { SetProperty(ref m_ConstraintCount, Mathf.Max(1, value)); } }

		/// <summary>
		/// Axis whose cell size is derived from the parent rect; the other axis follows
		/// keepAspect/customAspect or falls back to cellSize.
		/// </summary>
		public StretchAxis stretchAxis;
		public bool keepAspect = true;
		public bool fitToParent;
		/// <summary>
		/// Height-to-width ratio applied to stretched cells; 0 means square cells. Overwritten
		/// every layout pass when fitToParent is set.
		/// </summary>
		public float customAspect = 0f;

		protected StretchGridLayoutGroup()
		{ }

		/// <summary>
		/// Called by the layout system to calculate the horizontal layout size.
		/// Also see ILayoutElement
		/// </summary>
		public override void CalculateLayoutInputHorizontal()
		{
			base.CalculateLayoutInputHorizontal();

			int minColumns = 0;
			int preferredColumns = 0;
			if (m_Constraint == Constraint.FixedColumnCount)
			{
				minColumns = preferredColumns = m_ConstraintCount;
			}
			else if (m_Constraint == Constraint.FixedRowCount)
			{
				// The 0.001 keeps an exact division from rounding up, e.g. 6 children over 3 rows
				// gives 2 columns, not 3.
				minColumns = preferredColumns = Mathf.CeilToInt(rectChildren.Count / (float)m_ConstraintCount - 0.001f);
			}
			else
			{
				minColumns = 1;
				// Flexible mode prefers a roughly square grid: 10 children give ceil(sqrt(10)) = 4
				// columns.
				preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(rectChildren.Count));
			}

			// Spacing is subtracted once because n cells have only n-1 gaps; flexible width -1 and
			// axis 0 are passed to the layout system.
			SetLayoutInputForAxis(
				padding.horizontal + (cellSize.x + spacing.x) * minColumns - spacing.x,
				padding.horizontal + (cellSize.x + spacing.x) * preferredColumns - spacing.x,
				-1, 0);
		}

		/// <summary>
		/// Called by the layout system to calculate the vertical layout size.
		/// Also see ILayoutElement
		/// </summary>
		public override void CalculateLayoutInputVertical()
		{
			int minRows = 0;
			if (m_Constraint == Constraint.FixedColumnCount)
			{
				minRows = Mathf.CeilToInt(rectChildren.Count / (float)m_ConstraintCount - 0.001f);
			}
			else if (m_Constraint == Constraint.FixedRowCount)
			{
				minRows = m_ConstraintCount;
			}
			else
			{
				float width = rectTransform.rect.size.x;
				// Adding one spacing to the available width counts the last cell without a
				// trailing gap: width 310, cell 100, spacing 5 gives floor(315/105) = 3 columns.
				int cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
				minRows = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX);
			}

			float minSpace = padding.vertical + (cellSize.y + spacing.y) * minRows - spacing.y;
			// Min and preferred height are the same, so the group never asks for extra vertical
			// room.
			SetLayoutInputForAxis(minSpace, minSpace, -1, 1);
		}

		/// <summary>
		/// Called by the layout system.
		/// Also see ILayoutElement
		/// </summary>
		public override void SetLayoutHorizontal()
		{
			// Horizontal pass only drives sizes; positions are set in the vertical pass once
			// widths are final.
			SetCellsAlongAxis(0);
		}

		/// <summary>
		/// Called by the layout system.
		/// Also see ILayoutElement
		/// </summary>
		public override void SetLayoutVertical()
		{
			SetCellsAlongAxis(1);
		}

		private void SetCellsAlongAxis(int axis)
		{
			// Normally a Layout Controller should only set horizontal values when invoked for the horizontal axis
			// and only vertical values when invoked for the vertical axis.
			// However, in this case we set both the horizontal and vertical position when invoked for the vertical axis.
			// Since we only set the horizontal position and not the size, it shouldn't affect children's layout,
			// and thus shouldn't break the rule that all horizontal layout must be calculated before all vertical layout.

			if (axis == 0)
			{
				// Only set the sizes when invoked for horizontal axis, not the positions.
				for (int i = 0; i < rectChildren.Count; i++)
				{
					RectTransform rect = rectChildren[i];

					// Registering with the tracker marks these properties as driven so the
					// inspector locks them and Unity restores them when the group is disabled.
					m_Tracker.Add(this, rect,
						DrivenTransformProperties.Anchors |
						DrivenTransformProperties.AnchoredPosition |
						DrivenTransformProperties.SizeDelta);

					// Top-left anchoring is what SetChildAlongAxis offsets are measured from.
					rect.anchorMin = Vector2.up;
					rect.anchorMax = Vector2.up;
					rect.sizeDelta = cellSize;
				}
				return;
			}

			float width = rectTransform.rect.size.x;
			float height = rectTransform.rect.size.y;

			int cellCountX = 1;
			int cellCountY = 1;
			if (m_Constraint == Constraint.FixedColumnCount)
			{
				cellCountX = m_ConstraintCount;
				cellCountY = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX - 0.001f);
			}
			else if (m_Constraint == Constraint.FixedRowCount)
			{
				cellCountY = m_ConstraintCount;
				cellCountX = Mathf.CeilToInt(rectChildren.Count / (float)cellCountY - 0.001f);
			}
			else
			{
				// A zero or negative step would divide by zero, so the count is treated as
				// unbounded and clamped below by the child count.
				if (cellSize.x + spacing.x <= 0)
					cellCountX = int.MaxValue;
				else
					cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));

				if (cellSize.y + spacing.y <= 0)
					cellCountY = int.MaxValue;
				else
					cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + spacing.y + 0.001f) / (cellSize.y + spacing.y)));
			}

			// Corner enum packs x in the low bit and y in the high bit: LowerRight = 3 gives
			// cornerX 1, cornerY 1.
			int cornerX = (int)startCorner % 2;
			int cornerY = (int)startCorner / 2;

			int cellsPerMainAxis, actualCellCountX, actualCellCountY;
			if (startAxis == Axis.Horizontal)
			{
				cellsPerMainAxis = cellCountX;
				// Clamping to the child count keeps 3 children in a 5-wide row from reserving 5
				// columns of space.
				actualCellCountX = Mathf.Clamp(cellCountX, 1, rectChildren.Count);
				actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
			}
			else
			{
				cellsPerMainAxis = cellCountY;
				actualCellCountY = Mathf.Clamp(cellCountY, 1, rectChildren.Count);
				actualCellCountX = Mathf.Clamp(cellCountX, 1, Mathf.CeilToInt(rectChildren.Count / (float)cellsPerMainAxis));
			}

			Vector2 requiredSpace = new Vector2(
				actualCellCountX * cellSize.x + (actualCellCountX - 1) * spacing.x,
				actualCellCountY * cellSize.y + (actualCellCountY - 1) * spacing.y
			);
			Vector2 startOffset = new Vector2(
				GetStartOffset(0, requiredSpace.x),
				GetStartOffset(1, requiredSpace.y)
			);

			// Aspect is taken from the parent's width/height and replaces customAspect on every
			// pass.
			if (fitToParent)
			{
				// Requires the parent to have a RectTransform.
				RectTransform parentRect = transform.parent.GetComponent<RectTransform>();
				customAspect = parentRect.rect.width / parentRect.rect.height;
			}

			for (int i = 0; i < rectChildren.Count; i++)
			{
				int positionX;
				int positionY;
				if (startAxis == Axis.Horizontal)
				{
					// Horizontal start fills a whole row before moving down; e.g. 4 per row, child
					// 6 lands at column 2, row 1.
					positionX = i % cellsPerMainAxis;
					positionY = i / cellsPerMainAxis;
				}
				else
				{
					positionX = i / cellsPerMainAxis;
					positionY = i % cellsPerMainAxis;
				}

				// Mirroring the index starts the grid from the right or bottom edge.
				if (cornerX == 1)
					positionX = actualCellCountX - 1 - positionX;
				if (cornerY == 1)
					positionY = actualCellCountY - 1 - positionY;

				switch (stretchAxis)
				{
					case StretchAxis.X:
						// Cell width shares the inner width evenly after gaps: width 320, padding
						// 20, spacing 10, 3 columns gives (320-20-20)/3 ≈ 93.3.
						float cellX = (width - padding.horizontal - spacing[0] * (actualCellCountX - 1)) / actualCellCountX;
						SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellX + spacing[0]) * positionX, cellX);

						if (keepAspect)
						{
							if (customAspect == 0f)
							{
								// Reads the width just set on the child, so with customAspect 0
								// the cell comes out square.
								float cellY = rectChildren[i].rect.width;
								SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellY + spacing[1]) * positionY, cellY);
								// Stores the derived height back into cellSize so the next layout
								// input pass reserves the stretched height.
								m_CellSize.y = cellY;
							}
							else
							{
								float cellY = rectChildren[i].rect.width * customAspect;
								SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellY + spacing[1]) * positionY, cellY);
								m_CellSize.y = cellY;
							}
						}
						else
						{
							SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellSize[1] + spacing[1]) * positionY, cellSize[1]);
						}
						break;
					case StretchAxis.Y:
						// Mirrors the X case along the vertical axis: height is shared across rows
						// and width follows it.
						float cellY2 = (height - padding.vertical - spacing[1] * (actualCellCountY - 1)) / actualCellCountY;
						SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellY2 + spacing[1]) * positionY, cellY2);

						float cellX2 = rectChildren[i].rect.height;
						if (keepAspect)
						{
							if (customAspect == 0f)
							{
								cellX2 = rectChildren[i].rect.height;
								SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellX2 + spacing[0]) * positionX, cellX2);
								// Written back into cellSize so the horizontal input pass uses the
								// stretched width.
								m_CellSize.x = cellX2;
							}
							else
							{
								cellX2 = rectChildren[i].rect.height * customAspect;
								SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellX2 + spacing[0]) * positionX, cellX2);
								m_CellSize.x = cellX2;
							}
						}
						else
						{
							SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellSize[0] + spacing[0]) * positionX, cellSize[0]);
						}
						break;
                    case StretchAxis.Both:
						// Both axes are shared out of the parent rect independently, so children
						// do not keep their aspect here.
						float cellX3 = (width - padding.horizontal - spacing[0] * (actualCellCountX - 1)) / actualCellCountX;
						SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (cellX3 + spacing[0]) * positionX, cellX3);

						float cellY3 = (height - padding.vertical - spacing[1] * (actualCellCountY - 1)) / actualCellCountY;
						SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (cellY3 + spacing[1]) * positionY, cellY3);
						break;
				}
			}
		}
	}
}
