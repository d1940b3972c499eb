/*
 * Holds one board cell's grid position and type, raises events when its selection or type changes,
 * and writes itself to or reads itself from a binary stream.
 */
using System;
using System.IO;
using Master_Line.Game;
using System.Windows;

namespace Master_Line.Logic
{
	public class LogicField
	{

		public Field RepresentationField { get; set; }

		private bool isSelected = false;
		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				// The event fires on every assignment, even when the new value equals the old one.
				isSelected = value;
				if (IsSelectedChanged != null)
				{
					IsSelectedChanged(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler IsSelectedChanged;
		public Action StartWayAnimation { get; set; }

		public int Row { get; private set; }
		public int Col { get; private set; }

		private LogicFieldType fieldType = LogicFieldType.None;

		public LogicFieldType FieldType
		{
			get
			{
				return fieldType;
			}
			set
			{
				fieldType = value;
				if (FieldTypeChanged != null)
				{
					FieldTypeChanged(this, EventArgs.Empty);
				}
			}
		}

		public event EventHandler FieldTypeChanged;

		public LogicField(int row, int col)
		{
			this.Row = row;
			this.Col = col;
		}

		/// <summary>
		/// Row and Col have private setters, so this constructor and the row/col constructor are
		/// the only places they are set.
		/// </summary>
		public LogicField(BinaryReader br)
		{
			this.Load(br);
		}



		/// <summary>
		/// Writes Row, Col and FieldType as three Int32 values, and Load must read them back in
		/// this same order.
		/// </summary>
		public void Save(BinaryWriter br)
		{
			br.Write(this.Row);
			br.Write(this.Col);
			br.Write((int)this.FieldType);
		}

		private void Load(BinaryReader br)
		{
			this.Row = br.ReadInt32();
			this.Col = br.ReadInt32();
			// Setting FieldType through the property raises FieldTypeChanged, but nothing can be
			// subscribed while the constructor is still running.
			this.FieldType = (LogicFieldType)br.ReadInt32();
		}
	}
}
