/*
 * Flags enum: each state is its own bit, so several can be combined.
 */
using System;
using UnityEngine;

namespace GameFramework
{
    [Flags]
    public enum GameState
    {
        Initialized = (1 << 0),
        Ready = (1 << 1),
        Awakened = (1 << 2),
        InGame = (1 << 3),
        Pause = (1 << 4)
    }
}
