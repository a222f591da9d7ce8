using UnityEngine;

namespace VelteLix
{
	/// <summary>
	/// Hands the socket's queued answers to their actions once a frame, on the main thread.
	/// </summary>
	public class GameSocketUpdate : MonoBehaviour
	{
		public GameSocket socket;

		void Update()
		{
			if (socket != null)
				socket.update();
		}
	}
}
