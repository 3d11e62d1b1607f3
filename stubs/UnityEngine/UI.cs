// A stand-in for the Unity engine's UI: the scripts only declare fields of these.
namespace UnityEngine.UI
{
	public class Text : Component
	{
	}

	public class InputField : Component
	{
	}
}
