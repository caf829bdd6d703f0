// Stand-in for UnityEngine.Texture2D (Unity engine): no pixels; LoadImage reads a PNG's or JPEG's size.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        internal Texture2D() : this(4, 4) { }

        // Takes the image's size from a PNG header or a JPEG frame marker; false for anything else.
        public bool LoadImage(byte[] data)
        {
            if (data == null) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                m_Width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                m_Height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
            for (var i = 2; i + 8 < data.Length;)
            {
                if (data[i] != 0xFF) return false;
                var marker = data[i + 1];
                var length = data[i + 2] << 8 | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    m_Height = data[i + 5] << 8 | data[i + 6];
                    m_Width = data[i + 7] << 8 | data[i + 8];
                    return true;
                }
                i += 2 + length;
            }
            return false;
        }
    }
}
