using System;

/// <summary>
/// Marks a class that writes text shown to the player.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class LanguageAttribute : Attribute
{
}
