/*
 * Handler signature for a grid cell value change, carrying GridCellEventArgs.
 */
namespace System.Landix
{
    public delegate void OnGridCellChangeValue(object sender, GridCellEventArgs e);
}
