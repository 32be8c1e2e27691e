using UnityEngine;

namespace Slate
{
	///The objects that can have keyframes.
	public interface IKeyable : IDirectable
	{
		AnimationDataCollection animationData { get; }
		object animatedParametersTarget { get; }
	}

	///The objects that have a set subClip start offset.
	public interface ISubClipContainable : IDirectable
	{
		float subClipOffset { get; set; }
	}

	///The objects that support blend times.
	public interface ICrossBlendable : IDirectable
	{
		float blendIn { get; set; }
		float blendOut { get; set; }
	}

	///A simple interface that helps hold transform helper parameters.
	public interface ITransformableHelperParameter
	{
		Transform transform { get; }
		/// <summary>
		/// This is the full TransformSpace, so ActorSpace is allowed here, unlike
		/// MiniTransformSpace.
		/// </summary>
		TransformSpace space { get; }
		bool useAnimation { get; }
	}
}
