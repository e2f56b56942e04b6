/*
 * Wraps a list of Data items, created empty so callers can add at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataL
{
    public List<Data> data = new List<Data>();

    public DataL()
    {
    }
}
