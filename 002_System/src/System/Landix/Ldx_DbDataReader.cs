/*
 * Reading loops call Next until it returns false and pull each column with FieldByName.
 * FieldByName fills a per-column object that the constructor creates up front. Close or Dispose
 * closes the underlying reader if it is still open; the finalizer path only marks the wrapper
 * disposed.
 */
using System;
using System.Data.Common;
using System.Collections;

namespace System.Landix
{
    /// <summary>
    /// Wraps a DbDataReader and reuses one Fenvivik_Object per column for field reads.
    /// </summary>
    public class Ldx_DbDataReader : IDisposable
    {
        #region Construtor (Instaciar)
        /// <summary>
        /// Reader must be non-null here. The object list is sized from FieldCount once and is
        /// indexed by column ordinal.
        /// </summary>
        public Ldx_DbDataReader(DbDataReader Reader)
        {
            _reader = Reader;
            _ldx_object = new ArrayList();
            for (int i = 0; i < _reader.FieldCount; i++)
                _ldx_object.Add(new Fenvivik_Object(null));
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Starts true and is changed only through the internal field _isempty, by other code in
        /// this assembly.
        /// </summary>
        public bool IsEmpty
        {
            get { return _isempty; }
        }

        public int FieldCount
        {
            get { return _reader.FieldCount; }
        }

        public DbDataReader DataSource
        {
            get { return _reader; }
        }

        internal bool _isempty = true; 
        #endregion

        #region Variaveis Privada
        private DbDataReader _reader;

        #endregion

        #region Variaveis

        private bool disposed;

        #endregion

        #region Destrutor (Destruir)

        ~Ldx_DbDataReader()
        {
            Dispose(false);
        }

        #endregion

        #region Metodos

        private void ClearFieldsObject()
        {
            Fenvivik_Object _ldx_object_;
            foreach (object o in _ldx_object)
            {
                _ldx_object_ = (Fenvivik_Object)o;
                _ldx_object_.Dispose();
            }
        }

        public bool Next()
        {
            // Returns false for a null reader instead of throwing; otherwise returns true while a
            // row is available.
            if (_reader == null)
                return false;
            return _reader.Read();
        }

        /// <summary>
        /// The returned object is shared. A later call for the same column, even on another row,
        /// overwrites it, so copy the value to keep it. A DBNull comes back as AsObject null, and
        /// an unknown name makes GetOrdinal throw.
        /// </summary>
        public Fenvivik_Object FieldByName(string _Field)
        {
            int _ordinal = _reader.GetOrdinal(_Field);
            Fenvivik_Object _ldx_object_ = (Fenvivik_Object)_ldx_object[_ordinal];
            _ldx_object_.AsObject = null;
            if (!_reader.IsDBNull(_ordinal))
                _ldx_object_.AsObject = _reader.GetValue(_ordinal);
            return _ldx_object_;
        }

        public void Close()
        {
            if ((_reader != null) && (!_reader.IsClosed))
                _reader.Close();
        }

        private ArrayList _ldx_object;

        #region Disposable

        /// <summary>
        /// When called from the finalizer (disposing false), the reader is left alone, since it may
        /// already be finalized. disposed is set either way, so a second call does nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
                if (disposing)
                    if ((_reader != null) && (!_reader.IsClosed))
                        _reader.Close();
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
