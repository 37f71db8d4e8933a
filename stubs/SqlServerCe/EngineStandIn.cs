// Stand-in for the SQL Server Compact engine (System.Data.SqlServerCe). The real engine is native Windows code
// that no registry here serves, so this one cannot repair a database: it reads the connection string, checks
// that the database file exists and writes on standard output which repair it was asked for on which file.
using System.Data.Common;
using System.IO;

namespace System.Data.SqlServerCe {
    public enum RepairOption {
        DeleteCorruptedRows,
        RecoverAllOrFail,
        RecoverAllPossibleRows
    }

    public class SqlCeConnection : IDisposable {
        public SqlCeConnection(string connectionString) {
            new DbConnectionStringBuilder { ConnectionString = connectionString };
        }

        public void Dispose() {
        }
    }

    public class SqlCeEngine : IDisposable {
        public SqlCeEngine(string connectionString) {
            new DbConnectionStringBuilder { ConnectionString = connectionString };
        }

        public void Repair(string connectionString, RepairOption options) {
            object dataSource;
            new DbConnectionStringBuilder { ConnectionString = connectionString }.TryGetValue("Data Source", out dataSource);
            string file = Convert.ToString(dataSource);
            if (!File.Exists(file)) {
                throw new FileNotFoundException("Il file di database non esiste: " + file, file);
            }
            Console.WriteLine(options + ": " + file);
        }

        public void Dispose() {
        }
    }
}
