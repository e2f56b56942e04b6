using System;
using UnityEngine;

namespace Veltafen.DataResources
{
	/// <summary>
	/// The frames of a story set's movie, set on the story animation panel's view.
	/// </summary>
	[Serializable]
	public class StoryAnimationData
	{
		public string setId;
		public float framerate;
		public Texture2D[] textures;
	}
}
