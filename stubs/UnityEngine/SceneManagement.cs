// Stand-in for the Unity engine: UnityEngine.SceneManagement. The scripts import the namespace but
// call none of it; the start program builds the one scene in code.
namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
	}
}
