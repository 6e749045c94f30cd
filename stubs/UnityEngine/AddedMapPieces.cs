// Stand-in for the Unity engine: AudioSource.spatialBlend (0 plays on the screen, 1 from its place
// in the world). Nothing is heard, so the value is only kept.
namespace UnityEngine
{
	public partial class AudioSource
	{
		public float spatialBlend { get; set; }
	}
}
