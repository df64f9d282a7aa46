/*
 * Clamps a double into [min, max]: 12.0.Clamp(0, 10) gives 10.
 */
using System;

namespace GardeRel {
    public static class DoubleExtensions {
        public static double Clamp(this double self, double min, double max) {
            return Math.Min(max, Math.Max(self, min));
        }
    }
}
