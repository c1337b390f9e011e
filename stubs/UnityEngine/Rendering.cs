// Stand-in for the engine's rendering types: renderers, Mesh, Material, Sprite, textures (PNG encoding), Camera, Screen and Gizmos (nothing is drawn).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material m_material;

        public Material material
        {
            get { return m_material ?? (m_material = new Material()); }
            set { m_material = value; }
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;

        public override Bounds bounds
        {
            get
            {
                if (sprite == null)
                    return base.bounds;
                Vector3 s = Vector3.Scale(sprite.bounds.size, transform.lossyScale);
                // The box is centred on the position and leaves out the sprite's pivot and the
                // rotation, unlike Unity, which offsets it by the pivot.
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;

        public void BakeMesh(Mesh mesh)
        {
            // Copies the rest vertices without applying any bone pose, unlike Unity, which bakes
            // the mesh as currently skinned.
            mesh.vertices = sharedMesh == null ? new Vector3[0] : (Vector3[])sharedMesh.vertices.Clone();
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] m_positions = new Vector3[0];

        public int numPositions
        {
            get { return m_positions.Length; }
            set { Array.Resize(ref m_positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_positions[index] = position;
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
    }

    public class Material : Object
    {
        Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Color color = Color.white;

        public void SetTextureOffset(string name, Vector2 value)
        {
            m_offsets[name] = value;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        ARGB32 = 5
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
        {
        }

        /// <summary>
        /// The format and mip chain are ignored, and EncodeToPNG always writes RGB without alpha,
        /// unlike Unity, which keeps alpha for ARGB32.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            Resize(width, height);
        }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_pixels = new Color[width * height];
            return true;
        }

        // The screen holds nothing drawn, so the pixels read are black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (destX + x < width && destY + y < height)
                        m_pixels[(destY + y) * width + destX + x] = Color.black;
        }

        public void Apply()
        {
        }

        // An 8-bit RGB PNG, top row first (pixel rows are kept bottom row first).
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        Color c = m_pixels[y * width + x];
                        z.WriteByte(ToByte(c.r));
                        z.WriteByte(ToByte(c.g));
                        z.WriteByte(ToByte(c.b));
                    }
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte ToByte(float f)
        {
            return (byte)Math.Round(Mathf.Clamp01(f) * 255);
        }

        static void WriteInt(byte[] b, int offset, int value)
        {
            b[offset] = (byte)(value >> 24);
            b[offset + 1] = (byte)(value >> 16);
            b[offset + 2] = (byte)(value >> 8);
            b[offset + 3] = (byte)value;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            WriteInt(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
                chunk[4 + i] = (byte)type[i];
            Array.Copy(data, 0, chunk, 8, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            WriteInt(chunk, data.Length + 8, (int)~crc);
            s.Write(chunk, 0, chunk.Length);
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000;
        public Color backgroundColor;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.gameObject.tag == "MainCamera")
                        return c;
                return null;
            }
        }

        // Viewport (0..1, 0..1, distance along z) to world, for a camera looking along +z.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            float halfWidth = halfHeight * aspect;
            return new Vector3(p.x + (position.x - 0.5f) * 2 * halfWidth, p.y + (position.y - 0.5f) * 2 * halfHeight, p.z + position.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720, so Camera.aspect is always 16:9 here, unlike Unity,
        /// which reports the real window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
