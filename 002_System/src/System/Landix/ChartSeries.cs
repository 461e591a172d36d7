namespace System.Landix {
  using System.Landix;
  using System.Collections;
  using System.ComponentModel;
  using System.Drawing.Design;

  /// <summary>
  /// Represents the collection of series that the chart can display.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ChartSeries {
    /// <summary>Reference to the Chart control that owns this object</summary>
    private Chart _parent;

    /// <summary>List of series</summary>
    private ChartSerieCollection items;

    /// <summary>Object is disposed</summary>
    private bool disposed;

    /// <summary>
    /// Gets the series.
    /// </summary>
    [
    Browsable(true),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
    ]
    public ChartSerieCollection Items { get { return items; } }

    /// <summary>
    /// Gets all labels present in all series.
    /// </summary>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
    public ArrayList Labels {
      get {
        // Labels keep first-seen order across series; IndexOf uses Equals, so equal labels from
        // different series appear once. The scan is quadratic in the number of values.
        ArrayList result = new ArrayList();
        foreach (ChartSerie s in this.Items) {
          foreach (ChartValue c in s.Items) {
            // A null label is kept like any other, once.
            if (result.IndexOf(c.Label) < 0) {
              result.Add(c.Label);
            }
          }
        }
        return result;
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="parent">The Chart control that owns this object</param>
    public ChartSeries(Chart parent) {
      this._parent = parent;
      this.items = new ChartSerieCollection(this);
    }

    /// <summary>
    /// Returns the sum of the values in all series.
    /// </summary>
    public float TotalValue() {
      // With no series the total is 0.
      float currentValue = 0;
      foreach (ChartSerie s in this.Items)
        currentValue += s.TotalValue();
      return currentValue;
    }

    /// <summary>
    /// Returns the greatest value found in all series.
    /// </summary>
    public float MaxValue() {
      // Starting at 0 means the result is never below 0: if every series peaks at -3, this returns
      // 0, and with no series it also returns 0.
      float currentValue = 0;
      float v;
      foreach (ChartSerie s in this.Items) {
        v = s.MaxValue();
        if (currentValue < v)
          currentValue = v;
      }
      return currentValue;
    }

    /// <summary>
    /// Returns the lowest value found in all series.
    /// </summary>
    public float MinValue() {
      // With no series this stays Single.MaxValue, so callers must handle that before using it as
      // a scale bound.
      float currentValue = Single.MaxValue;
      float v;
      foreach (ChartSerie s in this.Items) {
        v = s.MinValue();
        if (currentValue > v)
          currentValue = v;
      }
      return currentValue;
    }

    /// <summary>
    /// Requests an area invalidation to cause the chart area to be updated.
    /// </summary>
    public void Update() {
      // A series container built without a chart still allows Update, which then does nothing.
      if (this._parent != null)
        this._parent.Update();
    }

    /// <summary>
    /// Dispose
    /// </summary>
    private void Dispose(bool disposing) {
      // Items are cleared only once and only on an explicit Dispose; later calls do nothing more.
      if (!this.disposed) {
        if (disposing) {
          if (items != null) {
            items.Clear();
          }
        }
      }
      this.disposed = true;
    }

    /// <summary>
    /// Dispose
    /// </summary>
    public void Dispose() {
      Dispose(true);
      // ChartSeries declares no finalizer, so this only matters for derived types.
      GC.SuppressFinalize(this);
    }
  }
}
