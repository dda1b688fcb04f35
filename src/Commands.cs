/*
 * Maps one row of the command table to an object through LINQ to SQL attributes, so ExecuteCommand
 * can query rows by their Command text and read each row's address, device code, mode, length,
 * flags and delay. Every column is text except Delay, a nullable integer. The setters store a
 * value only when it differs from the current one, and they raise no change events.
 */
#pragma warning disable 1591

namespace SyviRex
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	/// <summary>
	/// With no name given, the attribute maps the class to a table named like the class, Commands.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute()]
	public class Commands
	{
		private string _Command;
		
		private string _Address;
		
		private string _Device;
		
		private string _RequestMode;
		
		private string _Parameter;
		
		/// <summary>
		/// Holds a byte count as text, which ExecuteCommand parses with Int32.Parse on every read
		/// and write.
		/// </summary>
		private string _Lenght;

        private string _ToBeConverted;

        private string _Temporal;

        private string _FixedParameter;

        /// <summary>
        /// Milliseconds to wait before a non-temporal write to device "12"; no other path in
        /// ExecuteCommand reads it.
        /// </summary>
        private System.Nullable<int> _Delay;
		
		public Commands()
		{
		}
		
		/// <summary>
		/// Storage names the backing field, so LINQ to SQL fills the field directly when loading
		/// rows, and the setter runs only for code that assigns the property.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Command", DbType="NVarChar(50)")]
		public string Command
		{
			get
			{
				return this._Command;
			}
			set
			{
				if ((this._Command != value))
				{
					this._Command = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="NVarChar(50)")]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if ((this._Address != value))
				{
					this._Address = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Device", DbType="NVarChar(50)")]
		public string Device
		{
			get
			{
				return this._Device;
			}
			set
			{
				if ((this._Device != value))
				{
					this._Device = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RequestMode", DbType="NVarChar(50)")]
		public string RequestMode
		{
			get
			{
				return this._RequestMode;
			}
			set
			{
				if ((this._RequestMode != value))
				{
					this._RequestMode = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Parameter", DbType="NVarChar(50)")]
		public string Parameter
		{
			get
			{
				return this._Parameter;
			}
			set
			{
				if ((this._Parameter != value))
				{
					this._Parameter = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Lenght", DbType="NVarChar(50)")]
		public string Lenght
		{
			get
			{
				return this._Lenght;
			}
			set
			{
				if ((this._Lenght != value))
				{
					this._Lenght = value;
				}
			}
		}
		
		/// <summary>
		/// The three flag columns hold at most five characters and are compared with the exact text
		/// "yes"; any other value, including null or a different letter case, counts as no.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ToBeConverted", DbType="NVarChar(5)")]
		public string ToBeConverted
		{
			get
			{
				return this._ToBeConverted;
			}
			set
			{
				if ((this._ToBeConverted != value))
				{
					this._ToBeConverted = value;
				}
			}
		}

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Temporal", DbType="NVarChar(5)")]
        public string Temporal
        {
            get
            {
                return this._Temporal;
            }
            set
            {
                if ((this._Temporal != value))
                {
                    this._Temporal = value;
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FixedParameter", DbType="NVarChar(5)")]
		public string FixedParameter
		{
			get
			{
				return this._FixedParameter;
			}
			set
			{
				if ((this._FixedParameter != value))
				{
					this._FixedParameter = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Delay", DbType="Int")]
		public System.Nullable<int> Delay
		{
			get
			{
				return this._Delay;
			}
			set
			{
				if ((this._Delay != value))
				{
					this._Delay = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
