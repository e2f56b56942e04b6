/// <summary>
/// Mutable row/column pair; blocks rewrite their entries in place as they move.
/// </summary>
public class MatrixIndex
{
    public int Row { get; set; }
    public int Column { get; set; }
}
