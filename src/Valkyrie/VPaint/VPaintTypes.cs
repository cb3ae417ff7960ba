using UnityEngine;



namespace Valkyrie.VPaint
{
	/// <summary>
	/// Strongly typed equality override for unique vpaint item identifiers. This intended
	/// for use in the TryAddItem method for uniquely identifed VPaintItems such as Layers and
	/// Brushes
	/// </summary>
	public interface IVPaintIdentifier
	{
		/// <summary>
		/// Compares identity rather than reference, so two distinct objects can count as the same
		/// item.
		/// </summary>
		bool IsEqualTo(IVPaintIdentifier obj);
	}

	/// <summary>
	/// The type of vertex adjustment a VPaintAction will apply
	/// </summary>
	public enum VPaintActionType
	{
		HueShift,
		Saturation,
		Brightness,
		OpacityAdjustment,
		Contrast,
		TintColor,
	}

	/// <summary>
	/// The blend mode that a VPaintAction will use when blending a brush/actions
	/// vertex shifts with an existing vertex
	/// </summary>
	public enum VPaintBlendMode
	{
		/// <summary>
		/// Explicit values keep serialized blend modes stable if members are reordered.
		/// </summary>
		Opaque = 0,
		Additive = 1,
		Multiply = 2,
		Overlay = 3,
	}
	
	/// <summary>
	/// A serializable structure used to return progress updates from
	/// the asynchronous application of a paint layer to multiple VPaintableObjects
	/// </summary>
	public struct VPaintLayerProgress
	{
		/// <summary>
		/// Progress value reported alongside a message during the asynchronous layer application.
		/// </summary>
		public float progress;
		public string message;
		/// <summary>
		/// Carries the resulting layer, unlike VPaintProgress which has only progress and message.
		/// </summary>
		public VPaintLayer result;
	}

		/// <summary>
	/// A serializable structure used to return progress updates from
	/// the asynchronous application of a paint layer to multiple VPaintableObjects
	/// </summary>
	public struct VPaintProgress
	{
		public float progress;
		public string message;
	}
	
	
	
}
