// Replaces NGUI's BetterList<T>: the list type ByteReader.ReadCSV returns.
using System.Collections.Generic;

public class BetterList<T> : List<T>
{
}
