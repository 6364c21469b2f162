/*
 * Empty scene singleton in the Net namespace, with nothing beyond the inherited Instance.
 */
using Net;
using UnityEngine;

namespace Net
{
	public class Socket : MonoSingleton<Socket>
	{

    }
}
