/*
 * Adds no members; exposes PlayerControlsBase under the Input/PlayerControls menu entry.
 */
using UnityEngine;

[AddComponentMenu("Input/PlayerControls")]
public class PlayerControls : PlayerControlsBase
{
}
