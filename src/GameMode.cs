/*
 * Names five int-backed states, Fade through Dead, numbered 0 to 4.
 */
using UnityEngine;

enum GameMode : int
{
    Fade,
    Start,
    Play,
    Goal,
    Dead
}
