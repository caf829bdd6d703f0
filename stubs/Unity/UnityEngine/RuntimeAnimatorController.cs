// Stand-in for UnityEngine.RuntimeAnimatorController (Unity engine): an animator controller asset,
// kept as its states; the first is the entry state, another is entered when its parameter takes
// the state's value (a trigger counts as 1).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        [Serializable]
        public class State
        {
            public string name;
            public float length = 1f;
            public string parameter;
            public float value = 1f;
        }

        public List<State> states = new List<State>();
    }
}
