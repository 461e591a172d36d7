namespace System.Landix {
  using System.Collections;

  /// <summary>
  /// Represents a collection of Band objects.
  /// </summary>
  public class BandCollection: CollectionBase {
    /// <summary>
    /// Gets or sets an element of the collection.
    /// </summary>
    public Band this[int index] { get { return (Band)List[index]; } set { List[index] = value; } }

    /// <summary>
    /// Constructor.
    /// </summary>
    public BandCollection() { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="value">Array containing initialization information</param>
    public BandCollection(Band[] value) { AddRange(value); }

    /// <summary>
    /// Adds an item to the collection.
    /// </summary>
    /// <returns>Index in the collection</returns>
    public int Add(Band value) { return List.Add(value); }

    /// <summary>
    /// Adds an array of Band objects to the collection.
    /// </summary>
    /// <param name="value">Array containing the Band objects</param>
    public void AddRange(Band[] value) {
      // Adds one at a time through List, so the CollectionBase insert hooks run for each band; a
      // null array throws before anything is added.
      for (int i = 0; i < value.Length; i++) Add(value[i]);
    }

    /// <summary>
    /// Returns an enumerator specifically for enumerating through the collection.
    /// </summary>
    /// <returns>A BandEnumerator object</returns>
    public BandEnumerator GetEnumerator() { return new BandEnumerator(this); }

    /// <summary>
    /// Allows for enumerating through the collection.
    /// </summary>
    public class BandEnumerator : IEnumerator {
      /// <summary>Enumerator</summary>
      private IEnumerator baseEnumerator;

      /// <summary>Enumerable</summary>
      private IEnumerable temp;

      /// <summary>
      /// Constructor.
      /// </summary>
      public BandEnumerator(BandCollection mappings) {
        // The collection is kept as an IEnumerable so the CollectionBase enumerator is used, not
        // the typed GetEnumerator above, which would recurse.
        this.temp = mappings;
        // The base enumerator comes from the inner list, so adding or removing bands while
        // enumerating makes MoveNext throw.
        this.baseEnumerator = temp.GetEnumerator();
      }

      /// <summary>
      /// Returns the current element in the iteration.
      /// </summary>
      public Band Current { get { return (Band)baseEnumerator.Current; } }

      /// <summary>
      /// Member of IEnumerator.
      /// </summary>
      object IEnumerator.Current { get { return baseEnumerator.Current; } }

      /// <summary>
      /// Moves the current element in the iteration to the next 
      /// member of the collection.
      /// </summary>
      /// <returns>True if there is a next member in the collection</returns>
      public bool MoveNext() { return baseEnumerator.MoveNext(); }

      /// <summary>
      /// Member of IEnumerator.
      /// </summary>
      bool IEnumerator.MoveNext() { return baseEnumerator.MoveNext(); }

      /// <summary>
      /// Sets the element reference to the beginning of the collection.
      /// </summary>
      public void Reset() { baseEnumerator.Reset(); }

      /// <summary>
      /// Member of IEnumerator.
      /// </summary>
      void IEnumerator.Reset() { baseEnumerator.Reset(); }
    }
  }
}
