/*
 * Contract for a persisted model: insert, update and delete return an int, and retrievals return
 * Fenvivik_DbDataTable, optionally narrowed by fields, where clause and sort.
 */
namespace Persistencia
{
    using System.Landix;

    interface IModel
     {
         int Insert();
         int Update();
         int Delete();

         Fenvivik_DbDataTable Retrieve();
         Fenvivik_DbDataTable RetrieveALL();
         Fenvivik_DbDataTable RetrieveALL(string fields);
         Fenvivik_DbDataTable RetrieveALL(string fields, string where);
         Fenvivik_DbDataTable RetrieveALL(string fields, string where, string sort);
     }

}
