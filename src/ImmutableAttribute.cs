/*
 * A field-only PropertyAttribute that carries an isEnabled flag, true by default or as passed to
 * the bool constructor.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true)]
public class ImmutableAttribute : PropertyAttribute
{
    public bool isEnabled = true;

    public ImmutableAttribute()
    {
        isEnabled = true;
    }

    public ImmutableAttribute(bool isLocked)
    {
        this.isEnabled = isLocked;
    }
}
