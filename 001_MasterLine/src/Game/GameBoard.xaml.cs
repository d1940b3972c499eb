/*
 * Builds the visible board from a logic game. It sizes a grid to the board's rows and columns and
 * adds one Field control per logical field at that field's row and column. Rotated game types then
 * get a fixed 45-degree tilt, and auto-rotating types start the rotation animation. Calling
 * SetLogicalGameBoard again clears the grid and rebuilds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Master_Line.Logic;
using Microsoft.Phone.Controls;

namespace Master_Line.Game
{
	public partial class GameBoard : UserControl
	{
		/// <summary>
		/// The board's full extent in pixels; each cell size is this divided by the row or column
		/// count.
		/// </summary>
		private const double completeWidth = 460;
		private const double completeHeight = 460;

		public GameBoard()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Die Spielklasse
		/// </summary>
		public Logic.Game Game { get; private set; }

		/// <summary>
		/// Legt die Spielklasse fest
		/// </summary>
		public void SetLogicalGameBoard(Logic.Game game)
		{
			this.Game = game;

			// Children and definitions are cleared first, so a rebuild replaces the previous board
			// instead of adding to it.
			this.LayoutRoot.Children.Clear();

			this.LayoutRoot.ColumnDefinitions.Clear();
			this.LayoutRoot.RowDefinitions.Clear();

			GridLength rowHeight = new GridLength(GameBoard.completeWidth / game.LogicBoard.GetRows());
			GridLength columnWidth = new GridLength(GameBoard.completeWidth / game.LogicBoard.GetCols());

			if (game.GameType == GameType.ML_Rotated_Easy || game.GameType == GameType.ML_Rotated_Normal || game.GameType == GameType.ML_Rotated_Hard ||
				game.GameType == GameType.ML_Auto_Rotate_Easy || game.GameType == GameType.ML_Auto_Rotate_Normal)
			{
				// Rotated and auto-rotating boards use a side of 460 / √2 ≈ 325.3, whose diagonal
				// is 460, so the square still fits the 460 area when turned 45 degrees. With 5
				// rows, each row is about 65.1 instead of 92.
				double Length = Math.Sqrt(Math.Pow(GameBoard.completeWidth, 2) / 2);
				double Width = Math.Sqrt(Math.Pow(GameBoard.completeHeight, 2) / 2);

				rowHeight = new GridLength((Length) / game.LogicBoard.GetRows());
				columnWidth = new GridLength((Width) / game.LogicBoard.GetCols());
			}
			else
			{

				rowHeight = new GridLength(GameBoard.completeWidth / game.LogicBoard.GetRows());
				columnWidth = new GridLength(GameBoard.completeHeight / game.LogicBoard.GetCols());

			}

			for (int i = 0; i < game.LogicBoard.GetRows(); i++)
			{
				RowDefinition rd = new RowDefinition();
				rd.Height = rowHeight;
				this.LayoutRoot.RowDefinitions.Add(rd);
			}

			for (int i = 0; i < game.LogicBoard.GetCols(); i++)
			{
				ColumnDefinition cd = new ColumnDefinition();
				cd.Width = columnWidth;
				this.LayoutRoot.ColumnDefinitions.Add(cd);
			}

			// Each logic field gets its own Field control, built from that field and the game, and
			// placed at the row and column the iteration supplies.
			this.Game.LogicBoard.ForEachLogicalField((row, col, field) =>
			{
				Game.Field fieldElement = new Game.Field(field, game);
				LayoutRoot.Children.Add(fieldElement);

				Grid.SetRow(fieldElement, row);
				Grid.SetColumn(fieldElement, col);
			});

			if (game.GameType == GameType.ML_Rotated_Easy || game.GameType == GameType.ML_Rotated_Normal ||
				game.GameType == GameType.ML_Rotated_Hard)
			{
				this.CompositeTransform.Rotation = 45.0;
			}

			if (game.GameType == GameType.ML_Auto_Rotate_Easy || game.GameType == GameType.ML_Auto_Rotate_Normal)
			{
				// Auto-rotating types get no fixed angle; the animation turns the board instead,
				// which is why they also use the reduced cell size.
				this.RotationAnimation.Begin();
			}

		}
	}
}
