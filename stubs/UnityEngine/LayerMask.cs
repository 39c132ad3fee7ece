// Stand-in for the Unity engine: LayerMask (bit mask of layers; names come from the host's layer table).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<int, string> DefaultLayers = new Dictionary<int, string>
        {
            { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" }
        };

        private static Dictionary<int, string> layers = new Dictionary<int, string>(DefaultLayers);

        private int mask;

        public int value
        {
            get { return mask; }
            set { mask = value; }
        }

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int bits) { return new LayerMask { mask = bits }; }

        public static int NameToLayer(string layerName)
        {
            foreach (KeyValuePair<int, string> pair in layers)
            {
                if (pair.Value == layerName)
                {
                    return pair.Key;
                }
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int bits = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    bits |= 1 << layer;
                }
            }
            return bits;
        }

        // Host: the project's layer table (index -> name); the engine's built-in layers stay unless replaced.
        public static void HostSetLayers(IDictionary<int, string> table)
        {
            layers = new Dictionary<int, string>(DefaultLayers);
            foreach (KeyValuePair<int, string> pair in table)
            {
                layers[pair.Key] = pair.Value;
            }
        }
    }
}
