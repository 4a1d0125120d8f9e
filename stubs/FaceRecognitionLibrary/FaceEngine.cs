// Stand-in for FaceRecognitionLibrary (the face engine), which is not served here: the face features that
// src/GamingMonitor/Monitor/FaceRecUnit.cs stores per user and matches against. A feature is the picture reduced to a
// 16 x 16 grey grid, normalised to zero mean and unit variance; two features match when their correlation reaches
// MatchThreshold. A picture with (almost) no contrast holds no face.
using System;
using System.Drawing;
using System.IO;

namespace FaceRecognitionLibrary
{
    public static class FaceEngine
    {
        private const int GridSize = 16;
        private const double MinContrast = 8.0;

        /// <summary>
        /// Lowest correlation (-1 to 1) at which two features count as the same face.
        /// </summary>
        public const double MatchThreshold = 0.9;

        /// <summary>
        /// The face feature of the picture, or null when the picture holds no face (its grey levels vary by less
        /// than MinContrast).
        /// </summary>
        public static float[] GetFeature(Bitmap image)
        {
            double[] grid = new double[GridSize * GridSize];
            int[] count = new int[GridSize * GridSize];
            lock (image)
            {
                for (int y = 0; y < image.Height; y++)
                {
                    for (int x = 0; x < image.Width; x++)
                    {
                        Color c = image.GetPixel(x, y);
                        int cell = (y * GridSize / image.Height) * GridSize + (x * GridSize / image.Width);
                        grid[cell] += 0.299 * c.R + 0.587 * c.G + 0.114 * c.B;
                        count[cell]++;
                    }
                }
            }
            double mean = 0;
            int cells = 0;
            for (int i = 0; i < grid.Length; i++)
            {
                if (count[i] > 0)
                {
                    grid[i] /= count[i];
                    mean += grid[i];
                    cells++;
                }
            }
            mean /= cells;
            double variance = 0;
            for (int i = 0; i < grid.Length; i++)
            {
                if (count[i] > 0)
                {
                    variance += (grid[i] - mean) * (grid[i] - mean);
                }
            }
            double deviation = Math.Sqrt(variance / cells);
            if (deviation < MinContrast)
            {
                return null;
            }
            float[] feature = new float[grid.Length];
            for (int i = 0; i < grid.Length; i++)
            {
                feature[i] = count[i] > 0 ? (float)((grid[i] - mean) / deviation) : 0f;
            }
            return feature;
        }

        /// <summary>
        /// Correlation of two features, from -1 (opposite) to 1 (the same picture).
        /// </summary>
        public static double Compare(float[] a, float[] b)
        {
            if (a == null || b == null || a.Length != b.Length || a.Length == 0)
            {
                return -1;
            }
            double sum = 0;
            for (int i = 0; i < a.Length; i++)
            {
                sum += a[i] * b[i];
            }
            return sum / a.Length;
        }

        /// <summary>
        /// Writes the feature to a file: its length, then its values.
        /// </summary>
        public static void SaveFeature(string path, float[] feature)
        {
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write(feature.Length);
                foreach (float value in feature)
                {
                    writer.Write(value);
                }
            }
        }

        /// <summary>
        /// Reads a feature written by SaveFeature; null when the file is missing or not a feature.
        /// </summary>
        public static float[] LoadFeature(string path)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    float[] feature = new float[reader.ReadInt32()];
                    for (int i = 0; i < feature.Length; i++)
                    {
                        feature[i] = reader.ReadSingle();
                    }
                    return feature;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
