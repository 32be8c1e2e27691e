namespace Slate
{

	///Mini version of TransformSpace. Used when actor based space is not needed.
	public enum MiniTransformSpace
	{
		/// <summary>
		/// Values 0 and 2 match CutsceneSpace and WorldSpace in TransformSpace, so an integer cast
		/// between the two enums keeps the space.
		/// </summary>
		CutsceneSpace = 0,
		WorldSpace = 2
	}

	///Available spaces for transformable parameters.
	public enum TransformSpace
	{
		CutsceneSpace,
		ActorSpace,
		WorldSpace
	}

	///KeyFrame Tangent Mode
	public enum TangentMode
	{
		Editable,
		Smooth,
		Linear,
		Constant
	}

	public enum TangentDirection
	{
		Left,
		Right
	}

	public enum ActiveState
	{
		Disable,
		Enable,
		Toggle
	}

	///An enum with all the available easings
	public enum EaseType
	{
		/// <summary>
		/// Members take their position as value, so reordering or inserting changes saved easings.
		/// </summary>
		Linear,
		QuadraticIn,
		QuadraticOut,
		QuadraticInOut,
		QuarticIn,
		QuarticOut,
		QuarticInOut,
		QuinticIn,
		QuinticOut,
		QuinticInOut,
		CubicIn,
		CubicOut,
		CubicInOut,
		ExponentialIn,
		ExponentialOut,
		ExponentialInOut,
		CircularIn,
		CircularOut,
		CircularInOut,
		SinusoidalIn,
		SinusoidalOut,
		SinusoidalInOut,
		ElasticIn,
		ElasticOut,
		ElasticInOut,
		BounceIn,
		BounceOut,
		BounceInOut,
		BackIn,
		BackOut,
		BackInOut
	}
}
