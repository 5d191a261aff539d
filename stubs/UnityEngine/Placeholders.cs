// Stand-ins for Unity's ads (UnityEngine.Monetization) and scene management (UnityEngine.SceneManagement).
// SharData only names these namespaces in using lines: each holds one empty placeholder and the ads
// service is not rebuilt.
namespace UnityEngine.Monetization
{
	public static class Monetization
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
	}
}
