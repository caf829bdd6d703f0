/*
 * Asset pairing a scene path with an FSMState and an add-to-stack flag; SceneService loads these
 * from Resources and matches them by scene path.
 */
using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor
{
	public class SceneState : ScriptableObject
	{
		[SerializeField][Scene]
		private string scene;
		[SerializeField]
		private FSMState state;
		[SerializeField]
		private bool addToStack;

		public string Scene
		{
			get { return scene; }
			set { scene = value; }
		}

		public FSMState State
		{
			get { return state; }
			set { state = value; }
		}
		
		public bool AddToStack
		{
			get { return addToStack; }
			set { addToStack = value; }
		}
	}
}
