/*
 * Runs one configurable animation on its own GameObject: a transform vector or UI color lerped or
 * ping-ponged between two values, a three-stage slide of localPosition, a sprite swap, text typed
 * one character at a time, or a number counted up or down in text. GetActiveCoroutine builds a
 * runtime iterator and an editor iterator from tweens, and Play stops and restarts the runtime
 * one. OnEnable and OnDisable tie playback to activation, and OnDisable restores start or end
 * values. The Set, MoveTo and SetTo helpers share the start and end fields that the animations
 * read. A non-looping run ends by optionally deactivating the object and invoking onTweenFinished,
 * which can carry a handler that applies custom finish values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BGTween : MonoBehaviour
{

	//For Custom Callback
	public int QueType;

	#region Custom Callback Related
	//Event System Start
	public delegate void BGTweenFinished();

	/// <summary>
	/// Invoked by CallEventFinished when a run ends or Stop is called; Awake may add a handler here
	/// that applies the custom finish values, so clearing subscribers removes that handler too.
	/// </summary>
	public BGTweenFinished onTweenFinished;

	/// <summary>
	/// Clears all events subscribers
	/// </summary>
	public void ClearAllEventSubscribers()
	{
		// GetInvocationList returns a separate array, so the loop walks a fixed list while the
		// delegate shrinks, and the delegate ends up null. This also drops the custom-finish-value
		// handler from Awake, which is not added again because Awake runs once per instance.
		if (onTweenFinished != null)
		{
			#pragma warning disable 612, 618
			Delegate[] clientList = onTweenFinished.GetInvocationList();

			if (clientList != null)
				for (int i = 0; i < clientList.Length; i++)
					onTweenFinished -= clientList[i] as BGTweenFinished;
			#pragma warning restore 612, 618
		}

		// Logged whether or not there were any subscribers to remove.
		Debug.Log("All Events Cleared from Tween(" + gameObject.name + ")");
	}

	/// <summary>
	/// Calls the event finished.
	/// </summary>
	private void CallEventFinished()
	{
		// The null check lets a tween with no subscribers finish without invoking anything, and
		// the log only appears when at least one handler ran.
		if (onTweenFinished != null)
		{
			// Handlers run synchronously, so anything they set on the transform or color is in
			// place before the caller continues; in OnDisable that caller then runs
			// ReturnToInitial, which can overwrite it.
			onTweenFinished();
			Debug.Log("Tween Finished (" + gameObject.name + ")");
		}
	}
	//Event System End

	public bool hasCustomFinishValue;

	/// <summary>
	/// Chooses what ReturnToInitial applies on disable. It works through SetToStartValue or
	/// SetToEndValue, which act only on the value chosen by type, so sprite, typed text and count
	/// text are left as they are.
	/// </summary>
	public OnDisableSetToValue disabledValue = OnDisableSetToValue.StartValue;
	public enum OnDisableSetToValue
	{
		StartValue,
		FinishedFalue
	}
	/// <summary>
	/// Will only be used if hasCustomFinishValue is set inside the Editor.
	/// Custom values on Finish for Tween, applied when onTweenFinished is called.
	/// They are added to onTweenFinished with +=, so existing subscribers are kept.
	/// </summary>
	public float customX = 0;
	/// <summary>
	/// Together with customX these are passed as x, y, z and alpha to SetToCustomFinishedValue; the
	/// alpha is read only for the Color type, and z is dropped for Vector2.
	/// </summary>
	public float customY = 0;
	public float customZ = 0;
	public float customA = 0;

	/// <summary>
	/// Sets the tween to custom finish value.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="z">The z coordinate.</param>
	/// <param name="a">Alpha value.</param>
	public void SetToCustomFinishedValue(float x = 0, float y = 0, float z = 0, float a = 0)
	{
		// type decides how the four numbers are read: as a Vector3, as a Vector2 with z dropped,
		// or as red, green, blue and alpha of a Color. The Color branch needs colorType and the
		// cached components set by GetColorType, which OnEnable does only when type is Color.
		switch (type)
		{
			case Type.Vector3:
				Vector3 tempVector3 = new Vector3(x, y, z);

				// Only the five Transform properties have cases; with AnchoredPosition nothing
				// matches and nothing is written.
				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = tempVector3;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = tempVector3;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = tempVector3;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = tempVector3;
					break;

					case TransformEdit.Scale:
					transform.localScale = tempVector3;
					break;
				}
			break;

			case Type.Vector2:
				// A Vector2 assigned to these Vector3 properties becomes a Vector3 with z 0, so
				// Position moves the object to z 0 and Scale gives it a z scale of 0.
				Vector2 tempVector2 = new Vector2(x, y);

				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = tempVector2;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = tempVector2;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = tempVector2;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = tempVector2;
					break;

					case TransformEdit.Scale:
					transform.localScale = tempVector2;
					break;
				}
			break;

			case Type.Color:
				// The four arguments map to red, green, blue and alpha in that order.
				Color tempColor = new Color(x, y, z, a);

				switch (colorType)
				{
					case ColorType.Text:
					textComponent.color = tempColor;
					break;

					case ColorType.Image:
					imageComponent.color = tempColor;
					break;

					case ColorType.RawImage:
					rawImageComponent.color = tempColor;
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Adds the custom event on custom finished value.
	/// </summary>
	void AddCustomEventOnFinished()
	{
		// The lambda reads the custom fields through this instance when the event fires, so
		// changing customX to customA after Awake still changes what is applied.
		if (hasCustomFinishValue)
		{
			onTweenFinished += ()=> {SetToCustomFinishedValue(customX, customY, customZ, customA);};
		}
	}

	#endregion

	/// <summary>
	/// Sets the start value for Animation for all Types.
	/// </summary>
	public Color colorValueStart;
	/// <summary>
	/// colorValueStart and colorValueEnd are the endpoints for Color tweens; AnimatePingPong treats
	/// each of their four channels as a separate oscillation.
	/// </summary>
	public Color colorValueEnd;

	public float floatValueStart;
	public float floatValueEnd;

	/// <summary>
	/// Endpoints for Vector3 tweens and for SlideInAndOut, which always moves localPosition between
	/// them; with useObjectReference they are overwritten from the reference objects before use.
	/// </summary>
	public Vector3 vector3ValueStart;
	public Vector3 vector3ValueEnd;

	/// <summary>
	/// Endpoints for Vector2 tweens; they are written into Vector3 transform properties, so z
	/// becomes 0 whenever they are applied.
	/// </summary>
	public Vector2 vector2ValueStart;
	public Vector2 vector2ValueEnd;
	/// <summary>
	/// Sets the start value for Animation for all Types complete.
	/// </summary>

	private Image imageComponent;
	/// <summary>
	/// Cached by GetColorType; color code writes only the one that colorType selects, and the
	/// others may be null.
	/// </summary>
	private RawImage rawImageComponent;
	private TextMeshProUGUI textComponent;

	/// <summary>
	/// Sets the sprite for Sprite Animation.
	/// </summary>
	public Sprite mySprite;
	/// <summary>
	/// SpriteSwap shows mySprite during the delay and after the swap, and swapSprite for
	/// timeDuration in between; ResetSwapSprite restores mySprite.
	/// </summary>
	public Sprite swapSprite;
	/// <summary>
	/// Sets the sprite for Sprite Animation complete.
	/// </summary>

	/// <summary>
	/// Number of ping pongs for animation.
	/// </summary>
	public float numberOfPingPongs;

	/// <summary>
	/// Allows animation to be used on both Postition,Rotation,Scale Inspector and GameObject Reference for
	/// animating between tow gameobjects Inspector. GameObject reference should not be set if using Inspector Reference.
	/// EITHER ONE
	/// </summary>
	public GameObject gameObjectStart;
	/// <summary>
	/// Read only by IsUsingObjectReference and only when useObjectReference is true; if either
	/// reference is missing the copy is skipped with an error log.
	/// </summary>
	public GameObject gameObjectEnd;
	/// <summary>
	/// When true, AnimateClassic and AnimatePingPong refresh start and end from the reference
	/// objects on every frame, so moving a reference object mid-tween changes the path;
	/// SlideInAndOut refreshes once after its delay.
	/// </summary>
	public bool useObjectReference;

	/// <summary>
	/// Tick durations.
	/// </summary>
	public float tick1Duration;
	/// <summary>
	/// tick1Duration, tick2Duration and tick3Duration give the length in seconds of the three
	/// SlideInAndOut stages; the first two are stretched and cut off by fractions, as the slide
	/// coroutines show.
	/// </summary>
	public float tick2Duration;
	public float tick3Duration;
	/// <summary>
	/// Tick duration complete.
	/// </summary>

	/// <summary>
	/// Text used for Character animation.
	/// </summary>
	public string textToLerp;

	/// <summary>
	/// Values used for Count Animation.
	/// </summary>
	public float countTo;
	/// <summary>
	/// countFrom and countTo bound Count tweens: the counter moves by 1 per timeDuration toward
	/// countTo, and countFrom greater than countTo selects counting down.
	/// </summary>
	public float countFrom;
	/// <summary>
	/// The counter starts at countFrom and steps by whole units, so Mathf.RoundToInt changes the
	/// shown text only when countFrom has a fractional part.
	/// </summary>
	public bool wholeCountNumbers;
	/// <summary>
	/// Values used for Count Animation complete.
	/// </summary>

	/// <summary>
	/// Delays and times for tween.
	/// </summary>
	public float timeDuration;
	/// <summary>
	/// timeDelay is waited once before a run starts, and again between passes of a looping runtime
	/// SpriteSwap. timeDuration is the length of Classic and PingPong, the wait per step for
	/// Character and Count, and how long swapSprite shows.
	/// </summary>
	public float timeDelay;
	/// <summary>
	/// Delays and times for tween complete.
	/// </summary>
	
	/// <summary>
	/// If set as True it will run when GameObject is enabled via Awake > Start > OnEnable,
	/// but if you use Yield Statements in Coroutine it will run from there.
	/// </summary>
	/// <value><c>true</c> if play on enable; otherwise, <c>false</c>.</value>
	public bool playOnEnable;

	/// <summary>
	/// If set as True it will turn off the GameObject that this script is on.
	/// Works on Runtime.
	/// </summary>
	/// <value><c>true</c> if turn off on finished; otherwise, <c>false</c>.</value>
	public bool turnOffOnFinished;

	/// <summary>
	/// If true it will loop forever.
	/// </summary>
	/// <value><c>true</c> if loop; otherwise, <c>false</c>.</value>
	public bool loop;

	/// <summary>
	/// Private and not serialized, so it is rebuilt by GetColorType on enable for Color tweens and
	/// at the start of SetToStartColor and SetToEndColor.
	/// </summary>
	ColorType colorType;
    /// <summary>
    /// An iterator cannot be rewound, so Play builds a new one each time instead of restarting this
    /// one.
    /// </summary>
    private IEnumerator activeCoroutine;
    /// <summary>
    /// Built alongside activeCoroutine from the same tweens value; the editor variants measure time
    /// with Time.realtimeSinceStartup, which is independent of Time.timeScale.
    /// </summary>
    public IEnumerator editorCoroutine;

	/// <summary>
	/// Selects which stored pair Classic, PingPong and the start, end and custom-value setters use;
	/// the sprite, character and count tweens do not read it while running.
	/// </summary>
	public Type type;

	public void GetColorType()
	{
		// All three lookups run on every call, and the first found in the order text, image, raw
		// image wins, so an object with both an Image and a TextMeshProUGUI is tinted through the
		// text.
		textComponent = gameObject.GetComponent<TextMeshProUGUI>();
		imageComponent = gameObject.GetComponent<Image>();
		rawImageComponent = gameObject.GetComponent<RawImage>();

		if (textComponent != null)
		{
			colorType = ColorType.Text;
		}
		else if (imageComponent != null)
		{
			colorType = ColorType.Image;
		}
		else if (rawImageComponent != null)
		{
			colorType = ColorType.RawImage;
		}
		else
		{
			Debug.LogError("This GameObject does not contain any kind of component that can set Color!");
		}
	}

	/// <summary>
	/// The tween types selection
	/// </summary>
	public Tweens tweens;

	/// <summary>
	/// Whas inside the transform to edit
	/// </summary>
	public TransformEdit transformEdit;

	/// <summary>
	/// Sets the vector3 value start.
	/// </summary>
	public void SetVector3ValueStart()
	{
		// Captures the current value of the property named by transformEdit, the same property the
		// tween later writes, so rotations are stored as Euler angles. AnchoredPosition has no
		// case here and leaves the field as it was.
		switch (transformEdit)
		{
			case TransformEdit.Position:
			vector3ValueStart = transform.position;
			break;

			case TransformEdit.LocalPosition:
			vector3ValueStart = transform.localPosition;
			break;

			case TransformEdit.Rotation:
			vector3ValueStart = transform.eulerAngles;
			break;

			case TransformEdit.LocalRotation:
			vector3ValueStart = transform.localEulerAngles;
			break;

			case TransformEdit.Scale:
			vector3ValueStart = transform.localScale;
			break;
		}
	}

	/// <summary>
	/// Moves to the vector3 value start.
	/// </summary>
	public void MoveToVector3ValueStart()
	{
		// Writes the stored start back into the same property without the reference-object refresh
		// that SetToStartValue does first.
		switch (transformEdit)
		{
			case TransformEdit.Position:
			transform.position = vector3ValueStart;
			break;

			case TransformEdit.LocalPosition:
			transform.localPosition = vector3ValueStart;
			break;

			case TransformEdit.Rotation:
			transform.eulerAngles = vector3ValueStart;
			break;

			case TransformEdit.LocalRotation:
			transform.localEulerAngles = vector3ValueStart;
			break;

			case TransformEdit.Scale:
			transform.localScale = vector3ValueStart;
			break;
		}
	}

	/// <summary>
	/// Sets the vector3 value end.
	/// </summary>
	public void SetVector3ValueEnd()
	{
		// Same capture into the end field; capturing start, moving the object, then capturing end
		// defines a tween from the first pose to the second.
		switch (transformEdit)
		{
			case TransformEdit.Position:
			vector3ValueEnd = transform.position;
			break;

			case TransformEdit.LocalPosition:
			vector3ValueEnd = transform.localPosition;
			break;

			case TransformEdit.Rotation:
			vector3ValueEnd = transform.eulerAngles;
			break;

			case TransformEdit.LocalRotation:
			vector3ValueEnd = transform.localEulerAngles;
			break;

			case TransformEdit.Scale:
			vector3ValueEnd = transform.localScale;
			break;
		}
	}

	/// <summary>
	/// Moves to the vector3 value end.
	/// </summary>
	public void MoveToVector3ValueEnd()
	{
		switch (transformEdit)
		{
			case TransformEdit.Position:
			transform.position = vector3ValueEnd;
			break;

			case TransformEdit.LocalPosition:
			transform.localPosition = vector3ValueEnd;
			break;

			case TransformEdit.Rotation:
			transform.eulerAngles = vector3ValueEnd;
			break;

			case TransformEdit.LocalRotation:
			transform.localEulerAngles = vector3ValueEnd;
			break;

			case TransformEdit.Scale:
			transform.localScale = vector3ValueEnd;
			break;
		}
	}

	/// <summary>
	/// Sets the vector2 value start.
	/// </summary>
	public void SetVector2ValueStart()
	{
		// Assigning a Vector3 property to a Vector2 field keeps x and y and drops z; a position of
		// (1, 2, 3) is stored as (1, 2).
		switch (transformEdit)
		{
			case TransformEdit.Position:
			vector2ValueStart = transform.position;
			break;

			case TransformEdit.LocalPosition:
			vector2ValueStart = transform.localPosition;
			break;

			case TransformEdit.Rotation:
			vector2ValueStart = transform.eulerAngles;
			break;

			case TransformEdit.LocalRotation:
			vector2ValueStart = transform.localEulerAngles;
			break;

			case TransformEdit.Scale:
			vector2ValueStart = transform.localScale;
			break;
		}
	}

	/// <summary>
	/// Moves to the vector2 value start.
	/// </summary>
	public void MoveToVector2ValueStart()
	{
		// Writing the Vector2 back sets z to 0, so capturing (1, 2, 3) with SetVector2ValueStart
		// and then calling this moves the object to (1, 2, 0).
		switch (transformEdit)
		{
			case TransformEdit.Position:
			transform.position = vector2ValueStart;
			break;

			case TransformEdit.LocalPosition:
			transform.localPosition = vector2ValueStart;
			break;

			case TransformEdit.Rotation:
			transform.eulerAngles = vector2ValueStart;
			break;

			case TransformEdit.LocalRotation:
			transform.localEulerAngles = vector2ValueStart;
			break;

			case TransformEdit.Scale:
			transform.localScale = vector2ValueStart;
			break;
		}
	}

	/// <summary>
	/// Sets the vector2 value end.
	/// </summary>
	public void SetVector2ValueEnd()
	{
		switch (transformEdit)
		{
			case TransformEdit.Position:
			vector2ValueEnd = transform.position;
			break;

			case TransformEdit.LocalPosition:
			vector2ValueEnd = transform.localPosition;
			break;

			case TransformEdit.Rotation:
			vector2ValueEnd = transform.eulerAngles;
			break;

			case TransformEdit.LocalRotation:
			vector2ValueEnd = transform.localEulerAngles;
			break;

			case TransformEdit.Scale:
			vector2ValueEnd = transform.localScale;
			break;
		}
	}

	/// <summary>
	/// Moves to the vector2 value end.
	/// </summary>
	public void MoveToVector2ValueEnd()
	{
		switch (transformEdit)
		{
			case TransformEdit.Position:
			transform.position = vector2ValueEnd;
			break;

			case TransformEdit.LocalPosition:
			transform.localPosition = vector2ValueEnd;
			break;

			case TransformEdit.Rotation:
			transform.eulerAngles = vector2ValueEnd;
			break;

			case TransformEdit.LocalRotation:
			transform.localEulerAngles = vector2ValueEnd;
			break;

			case TransformEdit.Scale:
			transform.localScale = vector2ValueEnd;
			break;
		}
	}

	/// <summary>
	/// Sets to start color.
	/// </summary>
	public void SetToStartColor()
	{
		// Refreshes the component lookup first, so it works even when OnEnable skipped
		// GetColorType because type is not Color.
		GetColorType();

		switch (colorType)
		{
			case ColorType.Text:
				textComponent.color = colorValueStart;
			break;

			case ColorType.Image:
				imageComponent.color = colorValueStart;
			break;

			case ColorType.RawImage:
				rawImageComponent.color = colorValueStart;
			break;
		}
	}

	/// <summary>
	/// Sets to end color.
	/// </summary>
	public void SetToEndColor()
	{
		// Same lookup before writing, so it does not depend on OnEnable having run.
		GetColorType();

		switch (colorType)
		{
			case ColorType.Text:
				textComponent.color = colorValueEnd;
			break;

			case ColorType.Image:
				imageComponent.color = colorValueEnd;
			break;

			case ColorType.RawImage:
				rawImageComponent.color = colorValueEnd;
			break;
		}
	}

	/// <summary>
	/// Sets the tween to its start value.
	/// </summary>
	public void SetToStartValue()
	{
		// The transform cases refresh the endpoints from the reference objects first, if they are
		// in use, and then write the start value.
		switch (type)
		{
			case Type.Vector3:
				IsUsingObjectReference(true);

				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = vector3ValueStart;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = vector3ValueStart;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = vector3ValueStart;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = vector3ValueStart;
					break;

					case TransformEdit.Scale:
					transform.localScale = vector3ValueStart;
					break;
				}
			break;

			case Type.Vector2:
				IsUsingObjectReference(true);

				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = vector2ValueStart;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = vector2ValueStart;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = vector2ValueStart;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = vector2ValueStart;
					break;

					case TransformEdit.Scale:
					transform.localScale = vector2ValueStart;
					break;
				}
			break;

			// Colors are not taken from the reference objects; the write depends on colorType and
			// the cached components having been set already.
			case Type.Color:
				IsUsingObjectReference(false);

				switch (colorType)
				{
					case ColorType.Text:
						textComponent.color = colorValueStart;
					break;

					case ColorType.Image:
						imageComponent.color = colorValueStart;
					break;

					case ColorType.RawImage:
						rawImageComponent.color = colorValueStart;
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Sets the tween to its end value.
	/// </summary>
	public void SetToEndValue()
	{
		// Does not refresh from reference objects, so it applies whatever end the last refresh or
		// the inspector left in the fields; the transform and color coroutines call it to land
		// exactly on the end after their last partial frame.
		switch (type)
		{
			case Type.Vector3:
				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = vector3ValueEnd;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = vector3ValueEnd;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = vector3ValueEnd;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = vector3ValueEnd;
					break;

					case TransformEdit.Scale:
					transform.localScale = vector3ValueEnd;
					break;
				}
			break;

			case Type.Vector2:
				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = vector2ValueEnd;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = vector2ValueEnd;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = vector2ValueEnd;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = vector2ValueEnd;
					break;

					case TransformEdit.Scale:
					transform.localScale = vector2ValueEnd;
					break;
				}
			break;

			case Type.Color:
				switch (colorType)
				{
					case ColorType.Text:
						textComponent.color = colorValueEnd;
					break;

					case ColorType.Image:
						imageComponent.color = colorValueEnd;
					break;

					case ColorType.RawImage:
						rawImageComponent.color = colorValueEnd;
					break;
				}
			break;
		}
	}

	void Awake()
	{
		// Done here rather than in OnEnable so the handler is added once per instance and not
		// again on every enable.
		AddCustomEventOnFinished();
	}

	void OnEnable()
	{
		// Rebuilding both iterators on enable gives each activation a run from its first step and
		// picks up a tweens value changed while disabled.
		GetActiveCoroutine();

		// Color writes go through the cached components, so they are looked up before Play can
		// start a color tween.
		if (type == Type.Color)GetColorType();

        if (playOnEnable) Play();
	}

	void OnDisable()
	{
		// Stop runs first, so the tween halts and the finished event fires before ReturnToInitial;
		// any value a handler wrote to the same property, including the custom finish values, is
		// then replaced by the start or end value.
		Stop();

		ReturnToInitial();
	}

	/// <summary>
	/// Returns to initial value on custom Disable.
	/// </summary>
	void ReturnToInitial()
	{
		// FinishedFalue goes to SetToEndValue, which unlike SetToStartValue skips the
		// reference-object refresh.
		switch (disabledValue)
		{
			case OnDisableSetToValue.StartValue:
				SetToStartValue();
			break;

			case OnDisableSetToValue.FinishedFalue:
				SetToEndValue();
			break;
		}
	}


	/// <summary>
	/// Animates using Classic Animation.
	/// </summary>
	/// <param name="timer">Timer.</param>
	/// <param name="time">Time.</param>
	private void AnimateClassic(ref float timer, ref float time)
	{
		// timer / time is the fraction completed, and Lerp clamps it to 0..1. For example, start
		// (0,0,0), end (10,0,0), timer 0.5 and time 2 give fraction 0.25 and position (2.5,0,0).
		// Both ref parameters are only read.
		switch (type)
		{
			case Type.Vector3:
				// With useObjectReference set, both endpoints are re-read here on every frame.
				IsUsingObjectReference(true);

				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);
					break;

					case TransformEdit.Scale:
					transform.localScale = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);
					break;

					case TransformEdit.AnchoredPosition:
					// The component is looked up every frame, and the Lerp result is converted to
					// a Vector2 for anchoredPosition, so the endpoints' z has no effect.
					RectTransform rectTransform = GetComponent<RectTransform>();
					rectTransform.anchoredPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);
					break;
				}
			break;

			case Type.Vector2:
				IsUsingObjectReference(false);

				switch (transformEdit)
				{
					case TransformEdit.Position:
					// The Vector2.Lerp result becomes a Vector3 with z 0 on assignment.
					transform.position = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer / time);
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer / time);
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer / time);
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer / time);
					break;

					case TransformEdit.Scale:
					transform.localScale = Vector2.Lerp(vector2ValueStart, vector2ValueEnd, timer / time);
					break;
				}
			break;

			case Type.Color:

            	switch (colorType)
            	{
            		case ColorType.Text:
            			// Color.Lerp blends all four channels by the same fraction, so alpha fades
            			// along with red, green and blue.
            			textComponent.color = Color.Lerp(colorValueStart,colorValueEnd,timer/time);
            			break;
            		
            		case ColorType.Image:
            			imageComponent.color = Color.Lerp(colorValueStart,colorValueEnd,timer/time);
            			break;

					case ColorType.RawImage:
						rawImageComponent.color = Color.Lerp(colorValueStart,colorValueEnd,timer/time);
						break;
				}
			break;
		}
	}

	/// <summary>
	/// Animates using PingPong Animation.
	/// </summary>
	/// <param name="timer">Timer.</param>
	/// <param name="time">Time.</param>
	private void AnimatePingPong(ref float timer, ref float time)
	{
		// Each axis or channel oscillates on its own between its start and end. Its rate, range *
		// numberOfPingPongs / timeDuration * 2, makes it cover the range 2 * numberOfPingPongs
		// times in timeDuration. For example, start 0, end 10, 2 ping-pongs over 4 s give a rate
		// of 10 per second: PingPong(10, 10) is 10 at 1 s and PingPong(20, 10) is 0 at 2 s.
		switch (type)
		{
			case Type.Vector3:
				IsUsingObjectReference(true);

				Vector3 numberOfTimesVector3 = Vector3.zero;

				// Evaluated left to right as ((range * numberOfPingPongs) / timeDuration) * 2.
				// Callers reach this only inside timer < time with timer starting at 0, so a
				// timeDuration of 0 or less never gets here.
				numberOfTimesVector3.x = (Mathf.Max(vector3ValueEnd.x, vector3ValueStart.x) -
				Mathf.Min(vector3ValueEnd.x, vector3ValueStart.x)) * numberOfPingPongs / timeDuration * 2;

				numberOfTimesVector3.y = (Mathf.Max(vector3ValueEnd.y, vector3ValueStart.y) -
				Mathf.Min(vector3ValueEnd.y, vector3ValueStart.y)) * numberOfPingPongs / timeDuration * 2;
					
				numberOfTimesVector3.z = (Mathf.Max(vector3ValueEnd.z, vector3ValueStart.z) -
				Mathf.Min(vector3ValueEnd.z, vector3ValueStart.z)) * numberOfPingPongs / timeDuration * 2;

				Vector3 currentlyPingPongingVector3 = new Vector3();

				// Mathf.PingPong returns 0 up to the range, so it is subtracted from start when
				// end is lower and added otherwise, keeping the value between the two in either
				// direction; for start 10 and end 4 it moves between 10 and 4.
				if (vector3ValueEnd.x < vector3ValueStart.x){

					currentlyPingPongingVector3.x =
					vector3ValueStart.x - Mathf.PingPong(timer * numberOfTimesVector3.x,
					(Mathf.Max(vector3ValueEnd.x, vector3ValueStart.x) - Mathf.Min(vector3ValueEnd.x, vector3ValueStart.x)));}

				else {

					currentlyPingPongingVector3.x = vector3ValueStart.x +
					Mathf.PingPong(timer * numberOfTimesVector3.x, (Mathf.Max(vector3ValueEnd.x, vector3ValueStart.x) -
					Mathf.Min(vector3ValueEnd.x, vector3ValueStart.x)));}


				if (vector3ValueEnd.y < vector3ValueStart.y){

					currentlyPingPongingVector3.y =
					vector3ValueStart.y - Mathf.PingPong(timer * numberOfTimesVector3.y,
					(Mathf.Max(vector3ValueEnd.y, vector3ValueStart.y) - Mathf.Min(vector3ValueEnd.y, vector3ValueStart.y)));}

				else {

					currentlyPingPongingVector3.y = vector3ValueStart.y +
					Mathf.PingPong(timer * numberOfTimesVector3.y, (Mathf.Max(vector3ValueEnd.y, vector3ValueStart.y) -
					Mathf.Min(vector3ValueEnd.y, vector3ValueStart.y)));}


				if (vector3ValueEnd.z < vector3ValueStart.z){

					currentlyPingPongingVector3.z =
					vector3ValueStart.z - Mathf.PingPong(timer * numberOfTimesVector3.z,
					(Mathf.Max(vector3ValueEnd.z, vector3ValueStart.z) - Mathf.Min(vector3ValueEnd.z, vector3ValueStart.z)));}

				else {

					currentlyPingPongingVector3.z = vector3ValueStart.z +
					Mathf.PingPong(timer * numberOfTimesVector3.z, (Mathf.Max(vector3ValueEnd.z, vector3ValueStart.z) -
					Mathf.Min(vector3ValueEnd.z, vector3ValueStart.z)));}


				// An axis with no range is pinned to its start, replacing the value computed
				// above, so a zero-length PingPong does not decide it.
				if (vector3ValueEnd.x == vector3ValueStart.x){

					currentlyPingPongingVector3.x = vector3ValueStart.x;}

				if (vector3ValueEnd.y == vector3ValueStart.y){

					currentlyPingPongingVector3.y = vector3ValueStart.y;}

				if (vector3ValueEnd.z == vector3ValueStart.z){

					currentlyPingPongingVector3.z = vector3ValueStart.z;}


				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = currentlyPingPongingVector3;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = currentlyPingPongingVector3;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = currentlyPingPongingVector3;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = currentlyPingPongingVector3;
					break;

					case TransformEdit.Scale:
					transform.localScale = currentlyPingPongingVector3;
					break;
				}
			break;

			case Type.Vector2:
				IsUsingObjectReference(false);

				// Same scheme on two axes; the result is written into Vector3 properties with z 0.
				Vector2 numberOfTimesVector2 = Vector2.zero;
				numberOfTimesVector2.x = (Mathf.Max(vector2ValueEnd.x, vector2ValueStart.x) -
				Mathf.Min(vector2ValueEnd.x, vector2ValueStart.x)) * numberOfPingPongs / timeDuration * 2;

				numberOfTimesVector2.y = (Mathf.Max(vector2ValueEnd.y, vector2ValueStart.y) -
				Mathf.Min(vector2ValueEnd.y, vector2ValueStart.y)) * numberOfPingPongs / timeDuration * 2;

				Vector2 currentlyPingPongingVector2 = new Vector2();

				if (vector2ValueEnd.x < vector2ValueStart.x){

					currentlyPingPongingVector2.x =
					vector2ValueStart.x - Mathf.PingPong(timer * numberOfTimesVector2.x,
					(Mathf.Max(vector2ValueEnd.x, vector2ValueStart.x) - Mathf.Min(vector2ValueEnd.x, vector2ValueStart.x)));}

				else {

					currentlyPingPongingVector2.x = vector2ValueStart.x +
					Mathf.PingPong(timer * numberOfTimesVector2.x, (Mathf.Max(vector2ValueEnd.x, vector2ValueStart.x) -
					Mathf.Min(vector2ValueEnd.x, vector2ValueStart.x)));}

				
				if (vector2ValueEnd.y < vector2ValueStart.y){

					currentlyPingPongingVector2.y =
					vector2ValueStart.y - Mathf.PingPong(timer * numberOfTimesVector2.y,
					(Mathf.Max(vector2ValueEnd.y, vector2ValueStart.y) - Mathf.Min(vector2ValueEnd.y, vector2ValueStart.y)));}

				else {

					currentlyPingPongingVector2.y = vector2ValueStart.y +
					Mathf.PingPong(timer * numberOfTimesVector2.y, (Mathf.Max(vector2ValueEnd.y, vector2ValueStart.y) -
					Mathf.Min(vector2ValueEnd.y, vector2ValueStart.y)));}				


				if (vector2ValueEnd.x == vector2ValueStart.x){

					currentlyPingPongingVector2.x = vector2ValueStart.x;}

				if (vector2ValueEnd.y == vector2ValueStart.y){

					currentlyPingPongingVector2.y = vector2ValueStart.y;}


				switch (transformEdit)
				{
					case TransformEdit.Position:
					transform.position = currentlyPingPongingVector2;
					break;

					case TransformEdit.LocalPosition:
					transform.localPosition = currentlyPingPongingVector2;
					break;

					case TransformEdit.Rotation:
					transform.eulerAngles = currentlyPingPongingVector2;
					break;

					case TransformEdit.LocalRotation:
					transform.localEulerAngles = currentlyPingPongingVector2;
					break;

					case TransformEdit.Scale:
					transform.localScale = currentlyPingPongingVector2;
					break;
				}
			break;

			case Type.Color:

				// x, y, z and w hold the rates for red, green, blue and alpha in that order.
				Vector4 numberOfTimesVectorAlpha = Vector4.zero;
				numberOfTimesVectorAlpha.x = (Mathf.Max(colorValueEnd.r, colorValueStart.r) -
				Mathf.Min(colorValueEnd.r, colorValueStart.r)) * numberOfPingPongs / timeDuration * 2;

				numberOfTimesVectorAlpha.y = (Mathf.Max(colorValueEnd.g, colorValueStart.g) -
				Mathf.Min(colorValueEnd.g, colorValueStart.g)) * numberOfPingPongs / timeDuration * 2;

				numberOfTimesVectorAlpha.z = (Mathf.Max(colorValueEnd.b, colorValueStart.b) -
				Mathf.Min(colorValueEnd.b, colorValueStart.b)) * numberOfPingPongs / timeDuration * 2;

				numberOfTimesVectorAlpha.w = (Mathf.Max(colorValueEnd.a, colorValueStart.a) -
				Mathf.Min(colorValueEnd.a, colorValueStart.a)) * numberOfPingPongs / timeDuration * 2;


				// Built as a Vector4 and converted to Color on assignment, x to red through w to
				// alpha.
				Vector4 currentlyPingPongVector = new Vector4();

				if (colorValueEnd.r < colorValueStart.r){

					currentlyPingPongVector.x =
					colorValueStart.r - Mathf.PingPong(timer * numberOfTimesVectorAlpha.x,
					(Mathf.Max(colorValueEnd.r, colorValueStart.r) - Mathf.Min(colorValueEnd.r, colorValueStart.r)));}

				else {

					currentlyPingPongVector.x = colorValueStart.r +
					Mathf.PingPong(timer * numberOfTimesVectorAlpha.x, (Mathf.Max(colorValueEnd.r, colorValueStart.r) -
					Mathf.Min(colorValueEnd.r, colorValueStart.r)));}

				
				if (colorValueEnd.g < colorValueStart.g){

					currentlyPingPongVector.y =
					colorValueStart.g - Mathf.PingPong(timer * numberOfTimesVectorAlpha.y,
					(Mathf.Max(colorValueEnd.g, colorValueStart.g) - Mathf.Min(colorValueEnd.g, colorValueStart.g)));}

				else {

					currentlyPingPongVector.y = colorValueStart.g +
					Mathf.PingPong(timer * numberOfTimesVectorAlpha.y, (Mathf.Max(colorValueEnd.g, colorValueStart.g) -
					Mathf.Min(colorValueEnd.g, colorValueStart.g)));}

				if (colorValueEnd.b < colorValueStart.b){

					currentlyPingPongVector.z =
					colorValueStart.b - Mathf.PingPong(timer * numberOfTimesVectorAlpha.z,
					(Mathf.Max(colorValueEnd.b, colorValueStart.b) - Mathf.Min(colorValueEnd.b, colorValueStart.b)));}

				else {

					currentlyPingPongVector.z = colorValueStart.b +
					Mathf.PingPong(timer * numberOfTimesVectorAlpha.z, (Mathf.Max(colorValueEnd.b, colorValueStart.b) -
					Mathf.Min(colorValueEnd.b, colorValueStart.b)));}

				if (colorValueEnd.a < colorValueStart.a){

					currentlyPingPongVector.w =
					colorValueStart.a - Mathf.PingPong(timer * numberOfTimesVectorAlpha.w,
					(Mathf.Max(colorValueEnd.a, colorValueStart.a) - Mathf.Min(colorValueEnd.a, colorValueStart.a)));}

				else {

					currentlyPingPongVector.w = colorValueStart.a +
					Mathf.PingPong(timer * numberOfTimesVectorAlpha.w, (Mathf.Max(colorValueEnd.a, colorValueStart.a) -
					Mathf.Min(colorValueEnd.a, colorValueStart.a)));}			


				if (colorValueEnd.r == colorValueStart.r){

					currentlyPingPongVector.x = colorValueStart.r;}

				if (colorValueEnd.g == colorValueStart.g){

					currentlyPingPongVector.y = colorValueStart.g;}

				if (colorValueEnd.b == colorValueStart.b){

					currentlyPingPongVector.z = colorValueStart.b;}

				if (colorValueEnd.a == colorValueStart.a){

					currentlyPingPongVector.w = colorValueStart.a;}


				switch (colorType)
				{
					case ColorType.Text:
						textComponent.color = currentlyPingPongVector;
					break;

					case ColorType.Image:
						imageComponent.color = currentlyPingPongVector;
					break;

					case ColorType.RawImage:
						rawImageComponent.color = currentlyPingPongVector;
					break;
				}
			break;
		}
	}

	/// <summary>
	/// Classics the tween in Editor.
	/// </summary>
	/// <returns>The tween editor.</returns>
	public IEnumerator Classic_Editor()
	{
		// Measures elapsed time as differences of Time.realtimeSinceStartup instead of adding
		// Time.deltaTime, so timing follows wall-clock time and ignores Time.timeScale. The delay
		// is waited by polling once per yield.
		isRunning = true;

		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0;

		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;

			yield return null;
		}

		refTime = Time.realtimeSinceStartup;
		time = timeDuration;
		timer = 0;

        // Each frame the fraction is taken before the yield, so the last drawn frame stays short
        // of 1 and SetToEndValue completes it.
        if (loop == false) {
            while (timer < time) {
                AnimateClassic(ref timer, ref time);

                timer = Time.realtimeSinceStartup - refTime;

                yield return null;
            }
        } else {
    		// Each pass restarts the clock and the value jumps back to start; this loop has no
    		// exit, so the code after it is not reached in loop mode and the run ends only when
    		// the coroutine is stopped.
    		while (true) {
    			refTime = Time.realtimeSinceStartup;
    			time = timeDuration;
    			timer = 0;

	            while (timer < time) {
	                AnimateClassic(ref timer, ref time);

	                timer = Time.realtimeSinceStartup - refTime;

	                yield return null;
	            }

	            yield return null;
	        }
	    }

		SetToEndValue();

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}

		CallEventFinished();
	}

	/// <summary>
	/// Ping pongs the tween in Editor.
	/// </summary>
	/// <returns>The tween editor.</returns>
	public IEnumerator PingPong_Editor()
	{
		// Same wall-clock timing as Classic_Editor, calling AnimatePingPong each frame.
		isRunning = true;

		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0;

		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;

			yield return null;
		}

		refTime = Time.realtimeSinceStartup;
		time = timeDuration;
		timer = 0;

        if (loop == false) {
            while(timer < time){
                AnimatePingPong(ref timer, ref time);

                timer = Time.realtimeSinceStartup - refTime;

                yield return null;
            }
        } else {
    		while (true) {

    			refTime = Time.realtimeSinceStartup;
    			time = timeDuration;
    			timer = 0;

    			while(timer < time){
    				AnimatePingPong(ref timer, ref time);

    				timer = Time.realtimeSinceStartup - refTime;

    				yield return null;
    			}

    			yield return null;
    		}
    	}

		// This snaps to the end even when a whole number of ping-pongs has brought the value back
		// to start at timeDuration.
		SetToEndValue();

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}

		CallEventFinished();
	}

	/// <summary>
	/// Does the Sliding In And Out in Editor.
	/// </summary>
	/// <returns>The in and out editor.</returns>
	private IEnumerator SlideInAndOut_Editor()
	{
		// Three stages on localPosition only, using the Vector3 endpoints whatever type and
		// transformEdit say. The first two stages end at a break once their fraction passes the
		// tick cutoff, and save the position reached as the origin of the next stage.
		isRunning = true;

		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0;

		// Stage one lasts tick1Duration * 2.5 with a cutoff of 0.4, and stage two lasts
		// tick2Duration * 5 with a cutoff of 0.2. Both therefore stop after about their configured
		// seconds, having covered about 40% and 20% of their way.
		float tick1 = 0.4f;
		float tick2 = 0.2f;
		float tick3 = 1;

		// Updated only at a break, so a stage that ends by time keeps the earlier value; with
		// tick1Duration 0 the first loop is skipped and stage two lerps from (0,0,0).
		Vector3 tempPosition = Vector3.zero;

		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;

			yield return null;
		}
						
		// Refreshed once here, not on every frame as AnimateClassic does.
		IsUsingObjectReference(true);

        if (loop == false) {
            refTime = Time.realtimeSinceStartup;
            time = tick1Duration*2.5f;
            timer = 0;

            while (timer < time)
            {
                if (timer / time > tick1)
                {
                    tempPosition = transform.localPosition;

                    break;
                }

                // Example: start x 0, end x 100 and tick1Duration 1 give a stage of 2.5 s that
                // breaks near 1 s at about x 40.
                transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);

                timer = Time.realtimeSinceStartup - refTime;

                yield return null;
            }

            refTime = Time.realtimeSinceStartup;
            time = tick2Duration*5f;
            timer = 0;

            while (timer < time)
            {
                if (timer / time > tick2)
                {
                    tempPosition = transform.localPosition;

                    break;
                }

                // Lerps from the saved point toward the end; in the running example tick2Duration
                // 1 gives a 5 s stage that breaks near 1 s at 20% of the rest, about x 52.
                transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

                timer = Time.realtimeSinceStartup - refTime;

                yield return null;
            }

            refTime = Time.realtimeSinceStartup;
            time = tick3Duration;
            timer = 0;

            while (timer < time)
            {
                // tick3 is 1 and the loop runs only while timer / time is below 1, so this break
                // is not taken and the stage runs the full tick3Duration toward the end.
                if (timer / time > tick3)
                {
                    tempPosition = transform.localPosition;

                    break;
                }

                transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

                timer = Time.realtimeSinceStartup - refTime;

                yield return null;
            }
        } else {

			// Each pass starts stage one at vector3ValueStart, so the object jumps back there on
			// the first frame.
			while(true) {
				refTime = Time.realtimeSinceStartup;
				time = tick1Duration*2.5f;
				timer = 0;

				while (timer < time)
				{
					if (timer / time > tick1)
					{
						tempPosition = transform.localPosition;

						break;
					}

					transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);

					timer = Time.realtimeSinceStartup - refTime;

					yield return null;
				}

				refTime = Time.realtimeSinceStartup;
				time = tick2Duration*5f;
				timer = 0;

				while (timer < time)
				{
					if (timer / time > tick2)
					{
						tempPosition = transform.localPosition;

						break;
					}

					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

					timer = Time.realtimeSinceStartup - refTime;

					yield return null;
				}

				refTime = Time.realtimeSinceStartup;
				time = tick3Duration;
				timer = 0;

				while (timer < time)
				{
					if (timer / time > tick3)
					{
						tempPosition = transform.localPosition;

						break;
					}

					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

					timer = Time.realtimeSinceStartup - refTime;

					yield return null;
				}
			}

		}

		SetToEndValue();

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}

		CallEventFinished();
	}

	/// <summary>
	/// Does the Character Animation in Editor.
	/// </summary>
	/// <returns>The editor.</returns>
	private IEnumerator Character_Editor()
	{
		// Without a TextMeshProUGUI the run ends at once, before isRunning is set and without the
		// finished event.
		if(GetComponent<TextMeshProUGUI>() == null)yield break;

		var txt = GetComponent<TextMeshProUGUI>();

		isRunning = true;

		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0;

		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;

			yield return null;
		}

		refTime = Time.realtimeSinceStartup;
		time = timeDuration;
		timer = 0;

        if (loop == false) {
            // Clears the text and appends one character per timeDuration; three characters at 0.1
            // s show one, two, then all three and end about 0.3 s after the delay. An empty
            // textToLerp leaves the text empty and ends at once.
            txt.text = string.Empty;

            for (int i = 0; i < textToLerp.Length; i++){

                txt.text += textToLerp[i];

                float refDelayTime = Time.realtimeSinceStartup;
                // This local hides the timeDelay field inside the loop and holds timeDuration, so
                // the wait per character is timeDuration.
                float timeDelay = timeDuration;
                float timer_ = 0;

                while (timer_ < timeDelay) {
                    timer_ = Time.realtimeSinceStartup - refDelayTime;

                    yield return null;
                }
            }
        } else {
        
        	while(true) {
                txt.text = string.Empty;

                for (int i = 0; i < textToLerp.Length; i++)
                {

                    txt.text += textToLerp[i];

                    float refDelayTime = Time.realtimeSinceStartup;
                    float timeDelay = timeDuration;
                    float timer_ = 0;

                    while (timer_ < timeDelay)
                    {
                        timer_ = Time.realtimeSinceStartup - refDelayTime;

                        yield return null;
                    }
                }

                yield return null;
            }
        }

		// There is no end snap; the text is left holding all of textToLerp.
		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}

		CallEventFinished();		
	}

	/// <summary>
	/// Does the Counting Animation in Editor.
	/// </summary>
	/// <returns>The editor.</returns>
	private IEnumerator Count_Editor()
	{
		// Without a TextMeshProUGUI the run ends at once, before isRunning is set and without the
		// finished event.
		if(GetComponent<TextMeshProUGUI>() == null)yield break;

		var txt = GetComponent<TextMeshProUGUI>();

		isRunning = true;

		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0;
		bool shouldCount = true;

		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;

			yield return null;
		}

		refTime = Time.realtimeSinceStartup;
		time = timeDuration;
		timer = 0;

		float counter = countFrom;

        if (loop == false) {
            // The cleared text is replaced by the first shown value in the same step.
            txt.text = string.Empty;

            // Shows a value, waits timeDuration, then checks whether the shown value already
            // reached countTo before stepping. Counting down from 3 to 1 shows 3, 2, 1; counting
            // up from 0 to 2.5 shows 0, 1, 2, 3, since 2 is still below 2.5. Equal bounds take the
            // upward branch and show one value.
            while (shouldCount)
            {
                if (wholeCountNumbers)
                {
                    txt.text = Mathf.RoundToInt(counter).ToString();
                }
                else
                {
                    // Without rounding the float's default ToString text is shown, so a countFrom
                    // of 0.5 shows 0.5, 1.5 and so on.
                    txt.text = counter.ToString();
                }

                float refDelayTime = Time.realtimeSinceStartup;
                float timeDelay = timeDuration;
                float timer_ = 0;

                while (timer_ < timeDelay)
                {
                    timer_ = Time.realtimeSinceStartup - refDelayTime;

                    yield return null;
                }

                // The direction comes from the configured bounds, not from counter, so it stays
                // fixed for the whole count.
                if (countFrom > countTo)
                {
                    if (counter <= countTo)
                    {
                        shouldCount = false;
                    }

                    counter--;
                }
                else
                {
                    if (counter >= countTo)
                    {
                        shouldCount = false;
                    }

                    counter++;
                }
            }
        } else {

        	// Each pass resets the counter and the flag, so counting restarts from countFrom after
        	// a one-frame gap.
        	while(true) {
        		txt.text = string.Empty;
				shouldCount = true;
				counter = countFrom;

	       		while (shouldCount)
	            {
	                if (wholeCountNumbers)
	                {
	                    txt.text = Mathf.RoundToInt(counter).ToString();
	                }
	                else
	                {
	                    txt.text = counter.ToString();
	                }

	                float refDelayTime = Time.realtimeSinceStartup;
	                float timeDelay = timeDuration;
	                float timer_ = 0;

	                while (timer_ < timeDelay)
	                {
	                    timer_ = Time.realtimeSinceStartup - refDelayTime;

	                    yield return null;
	                }

	                if (countFrom > countTo)
	                {
	                    if (counter <= countTo)
	                    {
	                        shouldCount = false;
	                    }

	                    counter--;
	                }
	                else
	                {
	                    if (counter >= countTo)
	                    {
	                        shouldCount = false;
	                    }

	                    counter++;
	                }
	            }

	            yield return null;
	        }
        }

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}

		CallEventFinished();		
	}

	/// <summary>
	/// Does the Sprite Swapping Animation in Editor
	/// </summary>
	/// <returns>The swap editor.</returns>
	private IEnumerator SpriteSwap_Editor()
	{
		// Needs an Image; mySprite is set before the delay so the starting sprite shows during it.
		if(GetComponent<Image>() == null)yield break;
	
		var img = GetComponent<Image>();

		isRunning = true;

		float refTime = Time.realtimeSinceStartup;
		float time = timeDelay;
		float timer = 0;

		img.sprite = mySprite;

		while (timer < time)
		{
			timer = Time.realtimeSinceStartup - refTime;

			yield return null;
		}

		refTime = Time.realtimeSinceStartup;
		time = timeDuration;
		timer = 0;

        // Shows swapSprite for timeDuration, then restores mySprite and finishes one frame later.
        if (loop == false) {
            img.sprite = swapSprite;

            float refDelayTime = Time.realtimeSinceStartup;
            float timeDelay = timeDuration;
            float timer_ = 0;

            while (timer_ < timeDelay)
            {
                timer_ = Time.realtimeSinceStartup - refDelayTime;

                yield return null;
            }

            img.sprite = mySprite;

            yield return null;
        } else {

        	// In this branch timeDelay is a local set from timeDuration that hides the field, so
        	// the gap between swaps set below through time = timeDelay lasts timeDuration, not the
        	// configured timeDelay.
        	float refDelayTime = Time.realtimeSinceStartup;
           	float timeDelay = timeDuration;
           	float timer_ = 0;

        	while(true) {
        		img.sprite = swapSprite;

        		refDelayTime = Time.realtimeSinceStartup;
        		timer_ = 0;

	            while (timer_ < timeDelay)
	            {
	                timer_ = Time.realtimeSinceStartup - refDelayTime;

	                yield return null;
	            }

	            img.sprite = mySprite;

	            yield return null;

	            time = timeDelay;
				timer = 0;
				refTime = Time.realtimeSinceStartup;

				while (timer < time)
				{
					timer = Time.realtimeSinceStartup - refTime;

					yield return null;
				}

				yield return null;
			}
        }

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);
		}

		CallEventFinished();	
	}

	/// <summary>
	/// Classics the tween in Selected Mode.
	/// </summary>
	/// <returns>The tween run.</returns>
	private IEnumerator Classic_Runtime()
	{
		// Advances by Time.deltaTime and resumes after each WaitForEndOfFrame, and the delay is a
		// WaitForSeconds, so both follow Time.timeScale. Example: timeDuration 1 at 0.25 s per
		// frame draws fractions 0, 0.25, 0.5 and 0.75, then SetToEndValue sets 1.
		isRunning = true;

		float time = timeDuration;
		float timer = 0;

		yield return new WaitForSeconds(timeDelay);

        if (loop == false) {
            while (timer < time) {
                AnimateClassic(ref timer, ref time);

                timer += Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }
        } else {
        	// Each pass restarts at fraction 0, and the loop has no exit, so only Stop, Play or
        	// disabling the object ends it.
        	while(true) {

                time = timeDuration;
                timer = 0;

                while (timer < time)
                {
                    AnimateClassic(ref timer, ref time);

                    timer += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }

                yield return new WaitForEndOfFrame();
            }
        }

		// With timeDuration 0 or less the loop never runs, and the value jumps here straight after
		// the delay.
		SetToEndValue();

		// Read before SetActive. If the object was already inactive, SetActive(false) changes
		// nothing, no OnDisable runs, and the event is invoked below. When OnDisable does run, its
		// ReturnToInitial applies start or end per disabledValue, so StartValue undoes the snap
		// above.
		bool firesOnDisable = isActiveAndEnabled;

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);

			// OnDisable calls Stop, and that call fires the finished event.
			if (firesOnDisable) yield break;
		}

		// Without turnOffOnFinished the event is invoked directly here.
		CallEventFinished();
	}

	/// <summary>
	/// Classics the tween in Selected Mode. (PingPong,Scale)
	/// </summary>
	/// <returns>The tween run.</returns>
	private IEnumerator PingPong_Runtime()
	{
		// Same frame-time scheme as Classic_Runtime, calling AnimatePingPong each frame.
		isRunning = true;

		float time = timeDuration;
		float timer = 0;

		yield return new WaitForSeconds(timeDelay);

		Vector3 numberofTimes = Vector3.zero;

        if (loop == false) {
            while (timer < time) {
                AnimatePingPong(ref timer, ref time);

                timer += Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }
        } else {
        	while(true) {

        		time = timeDuration;
				timer = 0;

    			while(timer < time){
    				AnimatePingPong(ref timer, ref time);

    				timer += Time.deltaTime;

    				yield return new WaitForEndOfFrame();
    			}

    			yield return new WaitForEndOfFrame();
    		}
    	}

		// Snaps to the end even when the oscillation is back at start; 2 ping-pongs over 4 s from
		// 0 to 10 end at PingPong(40, 10) = 0 before this line sets 10.
		SetToEndValue();

		// Same single-invocation guard as in Classic_Runtime.
		bool firesOnDisable = isActiveAndEnabled;

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);

			// OnDisable calls Stop, and that call fires the finished event.
			if (firesOnDisable) yield break;
		}

		CallEventFinished();
	}

	/// <summary>
	/// Does the Sliding In And Out in Selected Mode.
	/// </summary>
	/// <returns>The in and out run.</returns>
	private IEnumerator SlideInAndOut_Runtime()
	{
		// Frame-time version of SlideInAndOut_Editor, with the same three stages, cutoffs and
		// saved origins.
		isRunning = true;

		float time = timeDelay;
		float timer = 0;

		float tick1 = 0.4f;
		float tick2 = 0.2f;
		float tick3 = 1;

		Vector3 tempPosition = Vector3.zero;

		yield return new WaitForSeconds(timeDelay);
		
		IsUsingObjectReference(true);

		if (loop == false) {

	        // Stage one stops after about tick1Duration seconds of scaled time at about 40% of the
	        // way.
	        time = tick1Duration*2.5f;
	        timer = 0;

	        while (timer < time)
	        {
	            if (timer / time > tick1)
	            {
	                tempPosition = transform.localPosition;

	                break;
	            }

	            transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);

	            timer += Time.deltaTime;

	            yield return new WaitForEndOfFrame();
	        }

	        // Stage two stops after about tick2Duration seconds at about 20% of the remaining way.
	        time = tick2Duration*5f;
	        timer = 0;

	        while (timer < time)
	        {
	            if (timer / time > tick2)
	            {
	                tempPosition = transform.localPosition;

	                break;
	            }

	            transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

	            timer += Time.deltaTime;

	            yield return new WaitForEndOfFrame();
	        }

	        // Stage three runs its full tick3Duration toward the end, because its break is not
	        // taken.
	        time = tick3Duration;
	        timer = 0;

	        while (timer < time)
	        {
	            if (timer / time > tick3)
	            {
	                tempPosition = transform.localPosition;

	                break;
	            }

	            transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

	            timer += Time.deltaTime;

	            yield return new WaitForEndOfFrame();
	        }

	    } else {

	    	while(true) {

				time = tick1Duration*2.5f;
				timer = 0;

				while (timer < time)
				{
					if (timer / time > tick1)
					{
						tempPosition = transform.localPosition;

						break;
					}

					transform.localPosition = Vector3.Lerp(vector3ValueStart, vector3ValueEnd, timer / time);

					timer += Time.deltaTime;

					yield return new WaitForEndOfFrame();
				}

				time = tick2Duration*5f;
				timer = 0;

				while (timer < time)
				{
					if (timer / time > tick2)
					{
						tempPosition = transform.localPosition;

						break;
					}

					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

					timer += Time.deltaTime;

					yield return new WaitForEndOfFrame();
				}

				time = tick3Duration;
				timer = 0;

				while (timer < time)
				{
					if (timer / time > tick3)
					{
						tempPosition = transform.localPosition;

						break;
					}

					transform.localPosition = Vector3.Lerp(tempPosition, vector3ValueEnd, timer / time);

					timer += Time.deltaTime;

					yield return new WaitForEndOfFrame();
				}
			}

		}

		// SetToEndValue writes through type and transformEdit, which need not be localPosition.
		SetToEndValue();

		bool firesOnDisable = isActiveAndEnabled;

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);

			// OnDisable calls Stop, and that call fires the finished event.
			if (firesOnDisable) yield break;
		}

		CallEventFinished();
	}

	/// <summary>
	/// Does the Character Animation in Selected Mode.
	/// </summary>
	/// <returns>The run.</returns>
	private IEnumerator Character_Runtime()
	{
		// Without a TextMeshProUGUI the run ends at once, before isRunning is set and without the
		// finished event.
		if(GetComponent<TextMeshProUGUI>() == null)yield break;

		var txt = GetComponent<TextMeshProUGUI>();

		isRunning = true;

		float time = timeDelay;

		yield return new WaitForSeconds(timeDelay);

		time = timeDuration;

        if (loop == false) {

            txt.text = string.Empty;

            for (int i = 0; i < textToLerp.Length; i++)
            {
                txt.text += textToLerp[i];

                // WaitForSeconds uses scaled time, so a Time.timeScale of 0 pauses the typing.
                yield return new WaitForSeconds(timeDuration);
            }
        } else {

        	while(true) {

                txt.text = string.Empty;

                for (int i = 0; i < textToLerp.Length; i++)
                {
                    txt.text += textToLerp[i];

                    yield return new WaitForSeconds(timeDuration);
                }

                // A one-frame gap before the text is cleared and retyped.
                yield return new WaitForEndOfFrame();
            }
        }

		// Same single-invocation guard as in Classic_Runtime; there is no end snap, so OnDisable's
		// restore acts only on the value type selects.
		bool firesOnDisable = isActiveAndEnabled;

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);

			// OnDisable calls Stop, and that call fires the finished event.
			if (firesOnDisable) yield break;
		}

		CallEventFinished();		
	}

	/// <summary>
	/// Does the Counting Animation in Selected Mode.
	/// </summary>
	/// <returns>The run.</returns>
	private IEnumerator Count_Runtime()
	{
		// Without a TextMeshProUGUI the run ends at once, before isRunning is set and without the
		// finished event.
		if(GetComponent<TextMeshProUGUI>() == null)yield break;

		var txt = GetComponent<TextMeshProUGUI>();

		isRunning = true;

		float time = timeDelay;
		bool shouldCount = true;

		yield return new WaitForSeconds(timeDelay);

		time = timeDuration;

		float counter = countFrom;

        if (loop == false) {

            txt.text = string.Empty;

            while (shouldCount)
            {
                if (wholeCountNumbers)
                {
                    txt.text = Mathf.RoundToInt(counter).ToString();
                }
                else
                {
                    txt.text = counter.ToString();
                }

                // The shown value stays for timeDuration of scaled time before the check and step,
                // giving the same sequences as Count_Editor.
                yield return new WaitForSeconds(timeDuration);

                if (countFrom > countTo)
                {
                    if (counter <= countTo)
                    {
                        shouldCount = false;
                    }

                    counter--;
                }
                else
                {
                    if (counter >= countTo)
                    {
                        shouldCount = false;
                    }

                    counter++;
                }
            }
        } else {

        	while(true) {

        		txt.text = string.Empty;
				shouldCount = true;
				// Reset on every pass so each loop counts from countFrom again.
				counter = countFrom;

	            while (shouldCount)
	            {
	                if (wholeCountNumbers)
	                {
	                    txt.text = Mathf.RoundToInt(counter).ToString();
	                }
	                else
	                {
	                    txt.text = counter.ToString();
	                }
		               
	                yield return new WaitForSeconds(timeDuration);

	                if (countFrom > countTo)
	                {
	                    if (counter <= countTo)
	                    {
	                        shouldCount = false;
	                    }

	                    counter--;
	                }
	                else
	                {
	                    if (counter >= countTo)
	                    {
	                        shouldCount = false;
	                    }

	                    counter++;
	                }
	            }

	            yield return new WaitForEndOfFrame();
	        }
        }

		bool firesOnDisable = isActiveAndEnabled;

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);

			// OnDisable calls Stop, and that call fires the finished event.
			if (firesOnDisable) yield break;
		}

		CallEventFinished();		
	}

	/// <summary>
	/// Does the Sprite Swapping Animation in Selected Mode
	/// </summary>
	/// <returns>The swap run.</returns>
	private IEnumerator SpriteSwap_Runtime()
	{
		// Needs an Image; without one the run ends before anything changes.
		if(GetComponent<Image>() == null)yield break;
	
		var img = GetComponent<Image>();

		isRunning = true;

		// Set before the delay so mySprite shows while waiting.
		img.sprite = mySprite;

		yield return new WaitForSeconds(timeDelay);

		if (loop == false) {

			img.sprite = swapSprite;

            yield return new WaitForSeconds(timeDuration);

            img.sprite = mySprite;

            yield return null;

        } else {

        	// Each pass shows swapSprite for timeDuration, then mySprite for one frame plus
        	// timeDelay, then swaps again.
        	while(true) {

            	img.sprite = swapSprite;

	            yield return new WaitForSeconds(timeDuration);

	            img.sprite = mySprite;

	            yield return new WaitForEndOfFrame();

	            yield return new WaitForSeconds(timeDelay);
	        }

        }

		bool firesOnDisable = isActiveAndEnabled;

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);

			// OnDisable calls Stop, and that call fires the finished event.
			if (firesOnDisable) yield break;
		}

		CallEventFinished();	
	}

    /// <summary>
    /// Play for "Play on Enable" in Runtime.
    /// </summary>
    public void Play() {
        // Builds an iterator on the first call so there is one to hand to StopCoroutine.
        if(activeCoroutine == null)
        {
            GetActiveCoroutine();
        }

        // Stops the previous run, then builds a new iterator, because a stopped or finished
        // iterator would resume or stay finished instead of starting over. Calling Play while
        // playing therefore restarts from the delay.
        StopCoroutine(activeCoroutine);

        GetActiveCoroutine();

        // Iterator bodies run only once started, so the component checks, isRunning and the delay
        // all begin here.
        StartCoroutine(activeCoroutine);
    }

    /// <summary>
    /// Stop in Runtime.
    /// </summary>
    public void Stop()
    {
        // Halts the runtime coroutine without restoring anything; the value stays where the last
        // frame left it unless OnDisable follows.
        if(activeCoroutine != null)
        {
            StopCoroutine(activeCoroutine);
        }

		// Read before SetActive. When deactivating runs OnDisable, the nested Stop reads this as
		// false, so its own SetActive(false) changes nothing and it goes on to the event, keeping
		// it to one call.
		bool firesOnDisable = isActiveAndEnabled;

		if (turnOffOnFinished)
		{
			gameObject.SetActive(false);

			// OnDisable calls Stop again, and that call fires the finished event.
			if (firesOnDisable) return;
		}

		// Stop ends in the finished event unless it handed that to OnDisable, so calling Stop on
		// an idle tween still invokes handlers.
		CallEventFinished();
	}

    /// <summary>
    /// Gets the Active Coroutine. Called on OnEnable.
    /// </summary>
    public void GetActiveCoroutine() {
        // Calling an iterator method only creates the enumerator and runs none of its body. Both
        // fields are replaced on every call, so a runtime iterator still running must be stopped
        // first, as Play does, or it keeps running unreferenced.
        switch (tweens)
        {
            case Tweens.Classic:
                activeCoroutine = Classic_Runtime();
                editorCoroutine = Classic_Editor();
                break;

            case Tweens.PingPong:
                activeCoroutine = PingPong_Runtime();
                editorCoroutine = PingPong_Editor();
                break;

			case Tweens.SlideInAndOut:
				activeCoroutine = SlideInAndOut_Runtime();
				editorCoroutine = SlideInAndOut_Editor();
				break;

			case Tweens.SpriteSwap:
				activeCoroutine = SpriteSwap_Runtime();
				editorCoroutine = SpriteSwap_Editor();
				break;

			case Tweens.Character:
				activeCoroutine = Character_Runtime();
				editorCoroutine = Character_Editor();
				break;

			case Tweens.Count:
				activeCoroutine = Count_Runtime();
				editorCoroutine = Count_Editor();
				break;
		}
	}
            
	/// <summary>
	/// Use GameObject Reference for Vector3 and Vector2. EITHER Inspector values OR GameObject Reference.
	/// </summary>
	/// <param name="vector3">True = Vector3, False = Vector2.</param>
	private void IsUsingObjectReference(bool vector3)
	{
		// Does nothing unless useObjectReference is set. The flag picks which pair of fields to
		// fill, and each case reads the same property from both reference objects, so start and
		// end are in the same space.
		if (useObjectReference)
		{
			// A missing reference aborts the copy and leaves the fields as they were; in
			// AnimateClassic and AnimatePingPong this check and log repeat every frame.
			if (gameObjectStart == null || gameObjectEnd == null)
			{
				Debug.LogError("GameObject for reference are not set, " +
				"but you're trying to use position from GameObject");

				return;
			}

			if (vector3)
			{
				// AnchoredPosition has no case, so its endpoints stay as stored.
				switch (transformEdit)
				{
					case TransformEdit.Position:
					vector3ValueStart = gameObjectStart.transform.position;
					vector3ValueEnd = gameObjectEnd.transform.position;
					break;

					case TransformEdit.LocalPosition:
					vector3ValueStart = gameObjectStart.transform.localPosition;
					vector3ValueEnd = gameObjectEnd.transform.localPosition;
					break;

					case TransformEdit.Rotation:
					vector3ValueStart = gameObjectStart.transform.eulerAngles;
					vector3ValueEnd = gameObjectEnd.transform.eulerAngles;
					break;

					case TransformEdit.LocalRotation:
					vector3ValueStart = gameObjectStart.transform.localEulerAngles;
					vector3ValueEnd = gameObjectEnd.transform.localEulerAngles;
					break;

					case TransformEdit.Scale:
					vector3ValueStart = gameObjectStart.transform.localScale;
					vector3ValueEnd = gameObjectEnd.transform.localScale;
					break;					
				}
			}
			else
			{
				switch (transformEdit)
				{
					case TransformEdit.Position:
					// Converting a Vector3 to a Vector2 keeps x and y and drops z.
					vector2ValueStart = gameObjectStart.transform.position;
					vector2ValueEnd = gameObjectEnd.transform.position;
					break;

					case TransformEdit.LocalPosition:
					vector2ValueStart = gameObjectStart.transform.localPosition;
					vector2ValueEnd = gameObjectEnd.transform.localPosition;
					break;

					case TransformEdit.Rotation:
					vector2ValueStart = gameObjectStart.transform.eulerAngles;
					vector2ValueEnd = gameObjectEnd.transform.eulerAngles;
					break;

					case TransformEdit.LocalRotation:
					vector2ValueStart = gameObjectStart.transform.localEulerAngles;
					vector2ValueEnd = gameObjectEnd.transform.localEulerAngles;
					break;

					case TransformEdit.Scale:
					vector2ValueStart = gameObjectStart.transform.localScale;
					vector2ValueEnd = gameObjectEnd.transform.localScale;
					break;
				}
			}	
		}
	}

    /// <summary>
    /// Resets the Swap Sprite for swap animation.
    /// </summary>
    public void ResetSwapSprite()
	{
		// Returns quietly without an Image; otherwise shows mySprite, the state SpriteSwap starts
		// and ends in.
		if(GetComponent<Image>() == null)return;
	
		var img = GetComponent<Image>();

		img.sprite = mySprite;
	}

	/// <summary>
	/// Determines whether this instance is running.
	/// </summary>
	/// <value><c>true</c> if is running; otherwise, <c>false</c>.</value>
	public bool isRunning;

	/// <summary>
	/// Types of Tween.
	/// </summary>
	public enum Type
	{
		/// <summary>
		/// Vector2 values are written into Vector3 properties with z 0.
		/// </summary>
		Vector3, Vector2, Color
	}

	/// <summary>
	/// Type of Color Component
	/// </summary>
	private enum ColorType
	{
		/// <summary>
		/// Chosen only by GetColorType, from the components present on the object.
		/// </summary>
		Text, Image, RawImage
	}

	/// <summary>
	/// Which Transform to Edit.
	/// </summary>
	public enum TransformEdit
	{
		/// <summary>
		/// AnchoredPosition is written only by AnimateClassic for the Vector3 type; the other
		/// transform switches have no case for it.
		/// </summary>
		Position, LocalPosition, Rotation, LocalRotation, Scale, AnchoredPosition
	}

	/// <summary>
	/// Tween Type.
	/// </summary>
	public enum Tweens
	{
		/// <summary>
		/// Each value maps to one runtime and one editor coroutine in GetActiveCoroutine.
		/// </summary>
		Classic, PingPong, SlideInAndOut, SpriteSwap, Character, Count
	}
}
