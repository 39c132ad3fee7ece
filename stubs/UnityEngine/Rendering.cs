// Stand-in for the Unity engine: renderers, sprites, textures, TextMesh and ParticleSystem (state only; nothing is drawn).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot and pixelsPerUnit arguments are ignored, so the sprite keeps only its texture
        /// and rect, whereas Unity stores both and exposes them as sprite.pivot and
        /// sprite.pixelsPerUnit.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect
            };
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Only Play and Stop change this flag, so Simulate leaves isPlaying as it was, whereas
        /// Unity's Simulate fast-forwards the system and then leaves it paused.
        /// </summary>
        private bool playing;

        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        // Advancing the effect by hand changes nothing that can be seen headless.
        public void Simulate(float t, bool withChildren, bool restart)
        {
        }
    }

    // Builds the bytes of a blank RGBA PNG (stored, uncompressed deflate blocks).
    internal static class BlankPng
    {
        public static byte[] Encode(int width, int height)
        {
            width = width < 1 ? 1 : width;
            height = height < 1 ? 1 : height;
            var raw = new System.IO.MemoryStream();
            var row = new byte[1 + width * 4];
            for (int y = 0; y < height; y++)
            {
                raw.Write(row, 0, row.Length);
            }
            byte[] pixels = raw.ToArray();
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true))
            {
                zs.Write(pixels, 0, pixels.Length);
            }
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            var buf = new byte[12 + data.Length];
            WriteInt(buf, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                buf[4 + i] = (byte)type[i];
            }
            System.Array.Copy(data, 0, buf, 8, data.Length);
            WriteInt(buf, 8 + data.Length, (int)Crc32(buf, 4, 4 + data.Length));
            s.Write(buf, 0, buf.Length);
        }

        private static uint Crc32(byte[] b, int start, int count)
        {
            uint crc = 0xFFFFFFFFu;
            for (int i = start; i < start + count; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return ~crc;
        }

        private static void WriteInt(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }
}
