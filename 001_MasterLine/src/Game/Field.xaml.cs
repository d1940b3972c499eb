/*
 * Shows one game cell as a user control tied to a LogicField, and keeps the control in step with
 * that cell's state. The two-argument constructor links both objects: it stores itself as the
 * cell's RepresentationField, subscribes to the cell's type and selection events, hands over the
 * way-found animation as a callback, and then calls both handlers once so the starting state shows
 * before any event fires. A type change collapses all six symbol grids and reveals only the one
 * that matches the new type. A left-button press on the border is passed to the Game as a tap on
 * this cell.
 */
using System;
using System.Windows.Controls;
using Master_Line.Logic;
using System.Windows;

namespace Master_Line.Game
{
    public partial class Field : UserControl
    {
        public Field()
        {
            InitializeComponent();
        }

        public LogicField LogicField { get; private set; }

        public Master_Line.Logic.Game Game { get; private set; }

        public Field(LogicField logicalField, Master_Line.Logic.Game game)
            : this()
        {
            logicalField.RepresentationField = this;
            Game = game;

            LogicField = logicalField;
            LogicField.FieldTypeChanged += OnFieldTypeChanged;
            LogicField.IsSelectedChanged += IsSelectedChanged;
            // Assigned with '=' rather than subscribed, so this control's animation replaces any
            // callback the cell held before.
            LogicField.StartWayAnimation = StartWayFoundAnimation;

            // A null sender is harmless here because neither handler reads its arguments.
            OnFieldTypeChanged(null, new EventArgs());
            IsSelectedChanged(null, new EventArgs());
        }



        private void StartWayFoundAnimation()
        {
            WayFoundAnimation.Begin();
        }

        /// <summary>
        /// Swaps the border's fill and outline between the selected and normal brushes that
        /// SettingsManager keeps as statics.
        /// </summary>
        private void IsSelectedChanged(object sender, EventArgs e)
        {
            if (LogicField.IsSelected)
            {
                border.Background = SettingsManager.SelectedFieldBrush;
                border.BorderBrush = SettingsManager.SelectedFieldBorderBrush;
                
            }
            else
            {
                border.Background = SettingsManager.NormalFieldBrush;
                border.BorderBrush = SettingsManager.NormalFieldBorderBrush;

            }
        }

        /// <summary>
        /// Maps each of the six types to its named grid. Any other value yields null, which
        /// SetFieldType treats as showing no symbol.
        /// </summary>
        private Grid GetFieldType(LogicFieldType fieldType)
        {
            switch (fieldType)
            {
                case LogicFieldType.I1:
                    return i1;                    
                case LogicFieldType.I2:
                    return i2;                    
                case LogicFieldType.I3:
                    return i3;                    
                case LogicFieldType.I4:
                    return i4;                    
                case LogicFieldType.I5:
                    return i5;                    
                case LogicFieldType.I6:
                    return i6;                    
                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs the action on the six symbol grids in the order I1 to I6. None of these lookups can
        /// return null.
        /// </summary>
        private void DoEachField(Action<Grid> doForEachField)
        {
            doForEachField(GetFieldType(LogicFieldType.I1));
            doForEachField(GetFieldType(LogicFieldType.I2));
            doForEachField(GetFieldType(LogicFieldType.I3));
            doForEachField(GetFieldType(LogicFieldType.I4));
            doForEachField(GetFieldType(LogicFieldType.I5));
            doForEachField(GetFieldType(LogicFieldType.I6));
        }

        private void OnFieldTypeChanged(object sender, EventArgs e)
        {
            SetFieldType(LogicField.FieldType);
        }

        private void SetFieldType(LogicFieldType fieldType)
        {
            // Hides every grid first, so afterwards exactly one grid is visible, or none for an
            // unmapped type. Opacity is reset along with Visibility, so the grid shown next starts
            // from 1 either way.
            DoEachField(grid =>
                     {
                         grid.Visibility = Visibility.Collapsed;
                         grid.Opacity = 0;
                     });

            Grid fieldTypeGrid = GetFieldType(fieldType);
            if (fieldTypeGrid == null) return;
            fieldTypeGrid.Visibility = Visibility.Visible;
            fieldTypeGrid.Opacity = 1;
        }

        /// <summary>
        /// Game decides what a tap means. The control only reports which logical cell was touched.
        /// </summary>
        private void border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Game.CallOnTapOnAField(LogicField);
        }
    }
}
