/*
 * Builds a grid of SingleField cells from board parameters and keeps them in PlayBoard, indexed as
 * [row, col], so game logic can reach a cell by position. SetValuesForReadonlyBoard rebuilds that
 * grid, then shows a finished GameBoard. It disables every cell, enables and fills only the cells
 * that belong to a word, and opens the border between neighbouring cells of the same word. At the
 * end it disables the whole control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using CALSARIO.Library.Serializer;

namespace CALSARIO.Library.Controls.InputBoard
{
	public partial class InputBoard : UserControl
	{
		public InputBoard()
		{
			// Required to initialize variables
			InitializeComponent();
		}

		public SingleField[,] PlayBoard { get; private set; }

		public InputBoardParameter BoardParameter { get; set; }

		/// <summary>
		/// Creates the play board.
		/// </summary>
		/// <param name="parameter">The board parameters.</param>
		public void CreateAndFillBoard(InputBoardParameter parameter)
		{
			// Zero rows or columns are rejected before any state changes, so the previous board
			// stays intact.
			if (parameter.Cols == 0 || parameter.Rows == 0)
				throw new ArgumentException("Board can not consists of 0 rows or 0 columns!");
			this.BoardParameter = parameter;

			// The old children and row and column definitions are cleared first, so calling this
			// again replaces the board rather than adding to it.
			this.fieldGrid.Children.Clear();
			this.PlayBoard = new SingleField[parameter.Rows, parameter.Cols];
			//Definition of Rows and Cols
			this.fieldGrid.ColumnDefinitions.Clear();
			this.fieldGrid.RowDefinitions.Clear();
			parameter.Cols.Do(col => this.fieldGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(parameter.BoardPixeWidth)}));
			parameter.Rows.Do(row => this.fieldGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(parameter.BoardPixelHeight) }));
			
			//Filling Borad with input fields
			for (var row = 0; row < parameter.Rows; row++)
			{
				for (var col = 0; col < parameter.Cols; col++)
				{
					// Each cell gets the same parameter object and records its own row and column,
					// in addition to its grid placement.
					var toAdd = new SingleField(parameter);
					toAdd.Row = row;
					toAdd.Col = col;
					this.fieldGrid.Children.Add(toAdd);
					this.PlayBoard[row, col] = toAdd;

					//Adds field to grid
					Grid.SetRow(toAdd, row);
					Grid.SetColumn(toAdd, col);
				}
			}
		}

		/// <summary>
		/// Cells are disabled first, and only cells used by some word are enabled again, so empty
		/// cells stay greyed out.
		/// </summary>
		public void SetValuesForReadonlyBoard(GameBoard gameBoard, InputBoardParameter parameter)
		{
			this.CreateAndFillBoard(parameter);
			// For each word cell, only the first matching direction test among up, down, left and
			// right opens a border from this cell. A neighbour can still open another side of the
			// same cell when that neighbour is processed.
			this.PlayBoard.Do((row, col, item) => item.FieldIsDisabled = true);

			var usedWords = gameBoard.WordsInField();
            var borderEnabled = true;
			foreach (var word in usedWords)
			{
				var fieldUsedByWord = word.AllFieldsOfWord(gameBoard);
				foreach (var field in fieldUsedByWord)
				{
					field.Representing(this).FieldIsDisabled = false;
					field.Representing(this).SetTextValue = field.Value;

					if (field.IsFieldUp(word, gameBoard)) //Wortordentlichung und Richtungszuordnung dieses und die Öffnung des darüber liegenden Felds
					{
                        field.Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Top);
						field.FieldUp(gameBoard).Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Down);
					}
					else if (field.IsFieldDown(word, gameBoard))               //Wortordentlichung und Richtungszuordnung dieses und die Öffnung des drunter liegenden Felds
					{
                        field.Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Down);
						field.FieldDown(gameBoard).Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Top);
					}
					else if (field.IsFieldLeft(word, gameBoard))                     //Wortordentlichung und Richtungszuordnung dieses und die Öffnung des links liegenden Felds
					{
                        field.Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Left);
						field.FieldLeft(gameBoard).Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Right);
					}
					else if (field.IsFieldRight(word, gameBoard))
					{
                        field.Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Right);
						field.FieldRight(gameBoard).Representing(this).SetBorder(borderEnabled, SingleField.BorderOpenDirection.Left);
					}
				}
			}
			// Disabling the whole control makes the board read-only, even for the cells that were
			// enabled above.
			this.IsEnabled = false;
		}
	}
}
