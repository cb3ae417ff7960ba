/*
 * Two-value quality setting, Mobile or Standard, for AmplifyColor.
 */
using UnityEngine;

namespace AmplifyColor
{
	public enum Quality
	{
		Mobile,
		Standard
	}
}
