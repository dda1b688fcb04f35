#pragma warning disable 1591

namespace SyviRex
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using Mono.Data.Sqlite;

	/// <summary>
	/// The data context of the command database, a SQLite file opened through Mono.Data.Sqlite.
	/// SQLite opens the path itself, so backslashes in it are read as folder separators.
	/// </summary>
	public class ValbezaCommands : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		public ValbezaCommands(string connection) : 
				base(new SqliteConnection("Data Source=" + connection.Replace('\\', '/')), mappingSource)
		{
		}
		
		public System.Data.Linq.Table<Commands> Commands
		{
			get
			{
				return this.GetTable<Commands>();
			}
		}
	}
}
#pragma warning restore 1591
