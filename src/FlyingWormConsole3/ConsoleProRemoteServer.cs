using UnityEngine;

namespace FlyingWormConsole3
{
    /// <summary>
    /// This is a dummy implementation of the remote server to 
    /// not compile these classes when building for release mode.
    /// </summary>
    public class ConsoleProRemoteServer : MonoBehaviour
    {
        public int port = 51000;
        public bool useNATPunch;

        /// <summary>
        /// Only logs; port and useNATPunch are kept so scenes referencing them still deserialize.
        /// </summary>
        public void Awake()
        {
            Debug.Log("Console Pro Remote Server is disabled in release mode, please use a Development build or define DEBUG to use it");
        }
    }
}
