// Stand-in for the Unity engine (not Unity's code): values, assets, the device's state and the
// components the scripts touch. The renderer is not rebuilt: the screen is blank, so a capture
// reads blank pixels, and textures hold their pixels in memory.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format("({0}, {1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>
    /// RGBA pixels, bottom row first as in Unity.
    /// </summary>
    public class Texture2D : Texture
    {
        readonly byte[] _pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new byte[width * height * 4];
        }

        /// <summary>
        /// Reads the screen, which is blank (opaque black), into this texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Only the size of source counts; its x and y are ignored, while Unity reads from that
            // spot of the screen.
            for (int y = destY; y < System.Math.Min(height, destY + (int)source.height); y++)
            {
                for (int x = destX; x < System.Math.Min(width, destX + (int)source.width); x++)
                {
                    int i = (y * width + x) * 4;
                    _pixels[i] = _pixels[i + 1] = _pixels[i + 2] = 0;
                    _pixels[i + 3] = 255;
                }
            }
        }

        /// <summary>
        /// Empty: Unity uploads the changed pixels to the graphics card here, which this in-memory
        /// texture does not need.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// A real PNG (8-bit RGBA) of the pixels, top row first.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    zlib.WriteByte(0);
                    zlib.Write(_pixels, y * width * 4, width * 4);
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            var chunk = new byte[data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            data.CopyTo(chunk, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < data.Length + 8; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            WriteBigEndian(chunk, data.Length + 8, ~crc);
            png.Write(chunk);
        }

        static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }

    /// <summary>
    /// An image asset; the host makes them (art is a blank placeholder).
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// Plays named animation states; nothing moves on a blank screen.
    /// </summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public void Stop()
        {
        }

        public void Pause()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>
    /// Writes the app's log to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            // Warnings and errors print the same as plain messages, with no level mark, unlike
            // Unity's console, which tells them apart.
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// The device's state; persistentDataPath and internetReachability are set by the host.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// Null until the host sets it, whereas Unity always gives a folder path.
        /// </summary>
        public static string persistentDataPath { get; set; }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit()
        {
            Engine.quitRequested = true;
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadScene(name);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed and settable here, while Unity's values are read-only and follow the real display.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            // Only one key can count as pressed in a frame, since a single value is compared.
            return Engine._keyDown == key;
        }
    }
}
