/*
 * An RGBA colour of four bytes, compared by value and written and read as hex text. ToString gives
 * '#' plus HexRGBA, which FromHex reads back to an equal colour.
 */
using System;
using System.Globalization;

namespace VikingEngine
{
    public struct Color : IEquatable<Color>
    {
        public byte r, g, b, a;

        /// <summary>
        /// Three channels make an opaque colour, with alpha 255.
        /// </summary>
        public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }

        public Color(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Transparent => new Color(0, 0, 0, 0);

        /// <summary>
        /// Eight hex digits, RRGGBBAA, without a leading '#'.
        /// </summary>
        public string HexRGBA => $"{r:X2}{g:X2}{b:X2}{a:X2}";

        /// <summary>
        /// Reads RRGGBB (opaque) or RRGGBBAA; a leading '#' is skipped.
        /// </summary>
        public static Color FromHex(string hex)
        {
            // TrimStart drops every leading '#', so '##FF0000' reads like 'FF0000'.
            hex = hex.TrimStart('#');
            if (hex.Length != 6 && hex.Length != 8) throw new FormatException($"'{hex}' is not a RRGGBB or RRGGBBAA colour.");
            // Each pair of digits is one byte. For 'FF8000', Part(0) is 255, Part(1) is 128 and
            // Part(2) is 0, with alpha 255 because the length is 6. A pair that is not hex makes
            // byte.Parse throw a FormatException.
            byte Part(int i) => byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber);
            return new Color(Part(0), Part(1), Part(2), hex.Length == 8 ? Part(3) : (byte)255);
        }

        public bool Equals(Color other) => r == other.r && g == other.g && b == other.b && a == other.a;
        public override bool Equals(object obj) => obj is Color other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public static bool operator ==(Color x, Color y) => x.Equals(y);
        public static bool operator !=(Color x, Color y) => !x.Equals(y);
        public override string ToString() => "#" + HexRGBA;
    }
}
