/*
 * Maps objects of one type onto the columns of an XPTable list: each mapper supplies the column
 * definitions plus, per object and column name, the cell value, image, tooltip, padding, row style
 * and an integer identifier. The base class supplies neutral defaults for row style, padding,
 * tooltip offset and editing, so subclasses need only the abstract members. PhoneticsMapper does
 * this for PhoneticReplacement with two "(Listen)" icon columns and two editable text columns,
 * "Replace" and "With". It numbers objects the first time it sees them, and those numbers are kept
 * for the mapper's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using XPTable.Editors;
using XPTable.Models;

namespace Gardadex
{
	public abstract class ListMapper
	{
		/// <summary>
		/// Set only by the constructor and exposed read-only through Type.
		/// </summary>
		protected Type type;

		// columns must be created because the images have to be set / created with localized resource name
		public abstract List<ColumnDef> Columns { get; }
		public Type Type { get { return type; } }

		public abstract object GetAttribute( object in_object, string in_column_name );
		public abstract Image GetImage( object in_object, string in_column_name );
		public abstract string GetToolTip( object in_object, string in_column_name );
		/// <summary>
		/// Implementations should return the same number for the same object on every call.
		/// </summary>
		public abstract int GetIdentifier( object target );

		public virtual RowStyle GetRowStyle( object in_object )
		{
			return new RowStyle();
		}

		public virtual CellPadding GetPadding( object target, string columnName )
		{
			return new CellPadding( 0, 0, 0, 0 );
		}

		public virtual Point GetToolTipOffset( object target, string columnName )
		{
			return new Point();
		}

		// only for editable columns
		public virtual object GetEditAttribute( object target, string columnName ) { return GetAttribute( target, columnName ); }
		/// <summary>
		/// The default throws the edited value away, so an editable column keeps its old data
		/// unless a subclass overrides this.
		/// </summary>
		public virtual void SetEditAttribute( object target, string columnName, object value ) { }

		public ListMapper( Type in_type )
		{
			type = in_type;
		}
	}

	class PhoneticsMapper : ListMapper
	{
		/// <summary>
		/// Next identifier to hand out; it only ever grows.
		/// </summary>
		private int counter = 0;

		public override List<ColumnDef> Columns
		{
			get
			{
				var retval = new List<ColumnDef>();
				// Both icon columns share the name "(Listen)", so the per-column methods cannot
				// tell them apart and treat them alike.
				ColumnDef icon1 = new ColumnDef( typeof( Image ), "(Listen)", 16 ) { DisplayText = "", Sortable = false, AllowSelection = false, CursorToolTips = true };
				ColumnDef replace = new ColumnDef( typeof( string ), "Replace", 228 ) { Editable = true, CellEditor = new TextCellEditor() };
				ColumnDef icon2 = new ColumnDef( typeof( Image ), "(Listen)", 16 ) { DisplayText = "", Sortable = false, AllowSelection = false, CursorToolTips = true };
				ColumnDef with = new ColumnDef( typeof( string ), "With", 228 ) { Editable = true, CellEditor = new TextCellEditor() };
				retval.Add( icon1 );
				retval.Add( replace );
				retval.Add( icon2 );
				retval.Add( with );
				return retval;
			}
		}

		/// <summary>
		/// Entries are added but never removed, so every object ever passed to GetIdentifier stays
		/// in this map.
		/// </summary>
		private Dictionary<PhoneticReplacement, int> index = new Dictionary<PhoneticReplacement, int>();

		public PhoneticsMapper() : base( typeof(PhoneticReplacement) ) { }

		public override object GetAttribute( object in_object, string in_column_name )
		{
			PhoneticReplacement pr = (PhoneticReplacement)in_object;

			switch ( in_column_name )
			{
				case "Replace": return pr.replace;
				case "With": return pr.with;
			}

			// Any other column, including the "(Listen)" icons, gets an empty string.
			return "";
		}

		public override Image GetImage( object in_object, string in_column_name )
		{
			// The column name is ignored, so every cell asking for an image gets the same one.
			return Gardadex.Properties.Resources.audio_volume_high;
		}

		public override void SetEditAttribute( object target, string columnName, object value )
		{
			switch( columnName )
			{
				// A value that is not a string makes this cast throw InvalidCastException; unknown
				// column names change nothing.
				case "Replace": ( (PhoneticReplacement)target ).replace = (string)value; break;
				case "With": ( (PhoneticReplacement)target ).with = (string)value; break;
			}
		}

		public override string GetToolTip( object in_object, string in_column_name )
		{
			if ( in_column_name == "(Listen)" ) return "Listen";
			else return "";
		}

		public override CellPadding GetPadding( object target, string columnName )
		{
			// Only the two text columns get the 2 in the second padding argument; the icon columns
			// get no padding.
			if ( columnName == "Replace" || columnName == "With" ) return new CellPadding( 0, 2, 0, 0 );
			else return new CellPadding( 0, 0, 0, 0 );
		}

		public override int GetIdentifier( object target )
		{
			int retval;
			// Example: the first object seen gets 0 and counter becomes 1, the next new object
			// gets 1, and asking again for the first returns 0 from the map.
			if( !index.TryGetValue( (PhoneticReplacement)target, out retval ) )
			{
				retval = counter;
				index.Add( (PhoneticReplacement)target, counter++ );
			}

			return retval;
		}
	}
}
