using System;
using System.IO;

namespace GardeRel.Tests
{
    /// <summary>Reads a JPEG's size, for the profile photo test.</summary>
    public static class Imagen
    {
        /// <summary>Width and height from the JPEG's start-of-frame marker.</summary>
        public static (int ancho, int alto) TamanoJpeg(byte[] jpeg)
        {
            for (int i = 2; i + 9 < jpeg.Length;)
            {
                int marca = jpeg[i + 1];
                int largo = (jpeg[i + 2] << 8) | jpeg[i + 3];
                if (marca >= 0xC0 && marca <= 0xC2)
                {
                    return ((jpeg[i + 7] << 8) | jpeg[i + 8], (jpeg[i + 5] << 8) | jpeg[i + 6]);
                }
                i += 2 + largo;
            }
            throw new InvalidDataException("no es un JPEG");
        }
    }
}
