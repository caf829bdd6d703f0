using System;
using System.Collections;
using System.Diagnostics;
using Brimedor.StateMachine;
using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// A screen built from its SceneState asset: the additive scene that holds it and the state
	/// that shows it.
	/// </summary>
	public class GameScene
	{
		public GameScene(SceneState sceneState)
		{
			SceneState = sceneState;
		}

		public SceneState SceneState { get; private set; }

		/// <summary>
		/// The scene's root object, once the scene has registered it through SceneService.AddScene.
		/// </summary>
		public GameObject GameObject { get; set; }

		/// <summary>
		/// Loads the scene additively; a scene that is already loaded is not loaded again.
		/// </summary>
		public IEnumerator Load(Stopwatch watch)
		{
			AsyncOperation operation = SceneService.LoadSceneAdditiveAsync(SceneState.Scene);
			if (operation != null)
			{
				yield return operation;
				UnityEngine.Debug.Log("GameScene: " + SceneState.Scene + " loaded in " + watch.ElapsedMilliseconds + " ms");
			}
		}

		/// <summary>
		/// Loads the scene, runs pre, pushes the state with its context when the SceneState adds it
		/// to the stack, goes to the state and then runs done.
		/// </summary>
		public IEnumerator LoadAsync(MonoBehaviour behaviour, object context, Action pre, Action done)
		{
			yield return behaviour.StartCoroutine(SceneService.LoadScene(this));
			if (pre != null)
			{
				pre();
			}
			if (SceneState.AddToStack)
			{
				FSMStack.Push(SceneState.State, context);
			}
			FSMService.Go(SceneState.State);
			if (done != null)
			{
				done();
			}
		}
	}
}
