// Plain stand-in for the Unity engine's MonoBehaviour: the engine (here examples/Host) calls Start() and Update() itself.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
