using UnityEngine;


/// <summary>
/// A callback delegate that can be subscribed to VPaintObject.Modifiers in order
/// to apply distance based modications to the computed colour
/// </summary>
public delegate Color VPaintObjectPositionalModifier(Color color, float distance);
