using Brimedor.StateMachine;
using UnityEngine;

public class BuildTargetFSM : MonoBehaviour
{
    [SerializeField]
    FSMDesc fsm; 
    [SerializeField] StateDesc test;
    [SerializeField] StateDesc debug;
    [SerializeField] StateDesc demo;
    [SerializeField] StateDesc release;
    [SerializeField] StateDesc record;

    #if TEST
    static bool didInit;
    #endif

    #pragma warning disable 414
    [JetBrains.Annotations.UsedImplicitly]
    public void Awake()
    {
        #if TEST
        if (!didInit)
        {
            didInit = true;

            Log.Verbose = true;
            #if DEV
            Log.EnableAssert = true;
            #endif
            var dontDestroyOnLoad = GameObject.Find("DontDestroyOnLoad");
            if (dontDestroyOnLoad == null)
            {
                dontDestroyOnLoad = new GameObject("DontDestroyOnLoad");
                dontDestroyOnLoad.AddComponent<VersionChecker>();
                GameObject.DontDestroyOnLoad(dontDestroyOnLoad);
            }
            if (fsm == null) GetComponent<FSMInvoker>().Invoke();
        }
        #endif

        var target = release;
        #if DEV
        target = record;
        #endif
        #if DEBUG
        target = debug;
        #endif
        #if !RELEASE && !DEV && !DEBUG
        target = demo;
        #endif        
        #if TEST
        target = test;
        #endif
        
        if (target == null || fsm == null) return;
        if (fsm.CurrentState == target) return;
        
        FSMService.Go(fsm, target);
    }
}
