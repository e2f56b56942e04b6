/*
 * Attribute for methods only, carrying a settable text description.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class TestMethodAttribute : Attribute 
{
    public string Description { get ; set; }
}
