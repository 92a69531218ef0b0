// Stand-in for Unity's audio mixer: it keeps the exposed values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned; Unity returns false for a name that is not
        /// exposed.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
        public override string ToString() => string.Join(" ", values.Select(v => $"{v.Key}={v.Value:0.##}dB"));
    }
}
