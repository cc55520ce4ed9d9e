/*
 * Declares an empty Unity PropertyAttribute that can be placed on enums and fields.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Enum | System.AttributeTargets.Field)]
public sealed class EnumFlagsAttribute : PropertyAttribute {
}
