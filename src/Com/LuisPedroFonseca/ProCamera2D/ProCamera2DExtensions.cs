using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {
	/// <summary>
	/// The type of easing (http://easings.net/)
	/// </summary>
	public enum EaseType
	{
		/// <summary>
		/// Default easing
		/// </summary>
		EaseInOut,
		EaseOut,
		EaseIn,
		/// <summary>
		/// No easing
		/// </summary>
		Linear
	}

	/// <summary>
	/// The axis options
	/// </summary>
	public enum MovementAxis
	{
		/// <summary>
		/// XY
		/// </summary>
		XY,
		/// <summary>
		/// XZ
		/// </summary>
		XZ,
		/// <summary>
		/// YZ
		/// </summary>
		YZ
	}

	/// <summary>
	/// The directions in which the camera can follow the target
	/// </summary>
	public enum FollowMode
	{
		/// <summary>
		/// Both axis
		/// </summary>
		BothAxis = 0,
		/// <summary>
		/// Only horizontal axis
		/// </summary>
		HorizontalAxis = 1,
		/// <summary>
		/// Only vertical axis
		/// </summary>
		VerticalAxis = 2
	}

	public enum AutoScaleMode
	{
		/// <summary>
		/// None is first, so it is the default value of a field of this type.
		/// </summary>
		None,
		Floor,
		Ceil,
		Round
	}

	/// <summary>
	/// The available effect shaders
	/// </summary>
	public enum TransitionsFXShaders
	{
		/// <summary>
		/// Fade
		/// </summary>
		Fade,
		/// <summary>
		/// Circle
		/// </summary>
		Circle,
		/// <summary>
		/// Shutter
		/// </summary>
		Shutters,
		/// <summary>
		/// Wipe
		/// </summary>
		Wipe,
		/// <summary>
		/// Blinds
		/// </summary>
		Blinds,
		/// <summary>
		/// Texture
		/// </summary>
		Texture,
	}

	public enum TriggerShape
	{
		CIRCLE,
		RECTANGLE
	}

	public enum UpdateType
	{
		LateUpdate,
		FixedUpdate,
		ManualUpdate
	}
	
	public enum TransitionFXDirection
	{
        Horizontal, 
        Vertical
	}
	
	public enum TransitionFXSide
	{
        Left, 
        Right, 
        Up, 
        Down
	}

	public enum ContentFitterMode
	{
		AspectRatio,
		FixedWidth,
		FixedHeight
	}

	public enum TriggerRailsMode
	{
		Disable,
		Enable
	}

    [System.Serializable]
    public struct ConstantShakeLayer {
        /// <summary>
        /// Frequency is a low/high pair kept within 0.001–10 in the editor.
        /// </summary>
        [MinMaxSlider(.001f, 10)]
        public Vector2 Frequency;
        /// <summary>
        /// Range only clamps in the Inspector. Code can still assign values outside 0–100.
        /// </summary>
        [Range(0f, 100f)]
        public float AmplitudeHorizontal;
        [Range(0f, 100f)]
        public float AmplitudeVertical;
        [Range(0f, 100f)]
        public float AmplitudeDepth;
    }

	/// <summary>
	/// This is a struct, so changing a copy leaves the stored corners unchanged.
	/// </summary>
	public struct RaycastOrigins
	{
		public Vector3 TopRight;
        public Vector3 TopLeft;
        public Vector3 BottomRight;
        public Vector3 BottomLeft;
    }

	/// <summary>
	/// Each hook interface has its own order property, so a class implementing several keeps a
	/// separate value for each.
	/// </summary>
	public interface IPositionOverrider
	{
		Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
		int POOrder { get; set; }
	}

	public interface IPreMover
	{
		void PreMove(float deltaTime);
		int PrMOrder { get; set; }
	}
	public interface IPositionDeltaChanger
	{
		/// <summary>
		/// Returns an adjusted movement delta, unlike OverridePosition, which returns a whole
		/// position.
		/// </summary>
		Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);
		int PDCOrder { get; set; }
	}

	public interface ISizeOverrider
	{
		float OverrideSize(float deltaTime, float originalSize);
		int SOOrder { get; set; }
	}

	public interface ISizeDeltaChanger
	{
		/// <summary>
		/// Adjusts the change in size, unlike OverrideSize, which replaces the size itself.
		/// </summary>
		float AdjustSize(float deltaTime, float originalDelta);
		int SDCOrder { get; set; }
	}

	public interface IPostMover
	{
		void PostMove(float deltaTime);
		int PMOrder { get; set; }
	}
}
