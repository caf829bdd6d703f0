/*
 * Pairs a string name with a sprite in a serializable class, so Unity can store and edit such
 * pairs in the inspector; the properties read and write the serialized fields.
 */
using UnityEngine;

namespace Brimedor
{
    [System.Serializable]
    public class NamedSprite
    {
        [SerializeField] private string name;
        [SerializeField] private Sprite sprite;

        public NamedSprite(string name, Sprite texture)
        {
            Name = name;
            Sprite = texture;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Sprite Sprite
        {
            get { return sprite; }
            set { sprite = value; }
        }
    }
}
