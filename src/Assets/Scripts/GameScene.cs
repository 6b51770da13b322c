/*
 * A Unity component whose Start and OnDestroy callbacks are empty.
 */
using UnityEngine;

namespace Assets.Scripts
{
	class GameScene: MonoBehaviour
	{
		void Start()
		{
			
		}

		void OnDestroy()
		{
		}
	}
}
