// Stand-in for Console Pro's remote log server (FlyingWormConsole3): a component that does nothing here.
using UnityEngine;

namespace FlyingWormConsole3
{
	public class ConsoleProRemoteServer : MonoBehaviour { }
}
