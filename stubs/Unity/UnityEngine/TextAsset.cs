// Stand-in for UnityEngine.TextAsset (Unity engine): a file's bytes, loaded by Resources.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_Bytes;

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }

        // UTF-8, without a leading byte order mark.
        public string text
        {
            get
            {
                var b = m_Bytes;
                var skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }
}
