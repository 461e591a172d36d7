using System.Windows.Forms;

namespace System.Landix
{
	/// <summary>
	   /// This class holds the position of a grid cell.
	   /// </summary>
	   public class GridCellEventArgs
	   {
	      /// <summary>
	      /// -1 means no cell; the constructor always overwrites both values.
	      /// </summary>
	      private int _columnindex = -1;
	      private int _rowindex = -1;
	      /// <summary>
	      /// The constructor used for this class.
	      /// </summary>
	      /// <param name="columnindex">The column index of the cell.</param>
	      /// <param name="rowindex">The row index of the cell.</param>
	      public GridCellEventArgs(int columnindex,int rowindex)
	      {
	         _columnindex = columnindex;
	         _rowindex = rowindex;
	      }

	      /// <summary>
	      /// The column index of the cell.
	      /// </summary>
	      public int ColumnIndex
	      {
	         get {return _columnindex;}
	      }

	      /// <summary>
	      /// The row index of the cell.
	      /// </summary>
	      public int RowIndex
	      {
	         get {return _rowindex;}
	      }
	   }
}
