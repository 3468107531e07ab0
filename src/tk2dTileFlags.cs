/*
 * Bit flags at bits 24, 25 and 26 that combine with OR. None of them touch the lower 24 bits.
 */
using System;

[Flags]
    public enum tk2dTileFlags
    {
        None = 0,
        FlipX = 1 << 24,
        FlipY = 1 << 25,
        Rot90 = 1 << 26,
    }
