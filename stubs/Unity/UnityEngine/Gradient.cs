// Stand-in for UnityEngine.Gradient (Unity engine): colour and alpha keys blended linearly; white without keys.
// In an asset's JSON: {"colorKeys": [{"color": {"r":1,"g":0,"b":0,"a":1}, "time": 0}, ...], "alphaKeys": [{"alpha": 1, "time": 0}]}.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
        /// <summary>
        /// These are plain fields, so editing an element changes the gradient; Unity's colorKeys
        /// and alphaKeys return copies that must be assigned back.
        /// </summary>
        public GradientColorKey[] colorKeys = new GradientColorKey[0];
        public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];

        public Color Evaluate(float time)
        {
            var c = Color.white;
            if (colorKeys != null && colorKeys.Length > 0)
                c = Blend(colorKeys.Length, i => colorKeys[i].time, i => (Vector4)colorKeys[i].color, time);
            if (alphaKeys != null && alphaKeys.Length > 0)
                c.a = Blend(alphaKeys.Length, i => alphaKeys[i].time, i => new Vector4(alphaKeys[i].alpha, 0f, 0f, 0f), time).x;
            else c.a = 1f;
            return c;
        }

        static Vector4 Blend(int count, Func<int, float> timeAt, Func<int, Vector4> valueAt, float time)
        {
            if (time <= timeAt(0)) return valueAt(0);
            for (var i = 1; i < count; i++)
                if (time <= timeAt(i))
                {
                    var span = timeAt(i) - timeAt(i - 1);
                    var t = span > 0f ? (time - timeAt(i - 1)) / span : 1f;
                    return valueAt(i - 1) + (valueAt(i) - valueAt(i - 1)) * t;
                }
            return valueAt(count - 1);
        }
    }
}
