/*
 * A grid position whose typed Equals compares row and column values rather than references.
 */
using System;

public class RowCol : IEquatable<RowCol>
{
    public int row;

    public int col;

    public RowCol(int row,int col)
    {
        this.row = row;
        this.col = col;
    }

    public bool Equals(RowCol other)
    {
        return row == other.row && col == other.col;
    }
}
