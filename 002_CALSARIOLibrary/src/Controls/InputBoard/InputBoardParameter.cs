/*
 * Bundles the settings an input board reads: behaviour switches, the help time step, the grid
 * size, a click callback, and the brushes and pixel size of each cell. The constructor sets the
 * defaults. The brush and size properties are virtual, so a subclass can change the look without
 * touching the rest.
 */
using Bewise.Phone.Helpers.Colors;
using System;
using System.Windows.Media;
using Microsoft.Phone.Controls;

namespace CALSARIO.Library.Controls.InputBoard
{
    public class InputBoardParameter
    {
        /// <summary>
        /// Both the cell width and the cell height return this value, so cells are 30 by 30 unless
        /// overridden.
        /// </summary>
        private const int boardPixelSize = 30;
        /// <summary>
        /// These brushes are static, so one brush object is shared by every instance.
        /// </summary>
        private static readonly Brush borderWhenFieldIsEnabled = new SolidColorBrush(Colors.LightGray);
        private static readonly Brush backgroundWhenFieldIsDisabled = new SolidColorBrush(Colors.Black);
        private static readonly Brush backgroundWhenFieldIsEnabled = new SolidColorBrush(Colors.White);

        /// <summary>
        /// The help time step defaults to 10 seconds. WriteValueEvenIfInputIsNotCorrect stays
        /// false, and Rows and Cols stay 0 until they are set.
        /// </summary>
        public InputBoardParameter()
        {
            TimeSpanToAddOnNeededHelp = new TimeSpan(0, 0, 10);
            IntelligentGoNext = true;
            GoFurtherAfterCorrectOrIncorrectInput = true;
            
        }
       

        public bool IntelligentGoNext { get; set; }

        public bool WriteValueEvenIfInputIsNotCorrect { get; set; }

        public bool GoFurtherAfterCorrectOrIncorrectInput { get; set; }

       
        public TimeSpan TimeSpanToAddOnNeededHelp { get; set; }

      
        public int Rows { get; set; }

        
        public int Cols { get; set; }

        public Action<int, int> DoWhenClickOnASingleField { get; set; }

        public virtual Brush BorderWhenFieldIsEnabled { get { return borderWhenFieldIsEnabled; } }

        public virtual Brush BackgroundWhenFieldIsDisabled { get { return backgroundWhenFieldIsDisabled; } }

        /// <summary>
        /// Theme brushes are read from PhoneResourceBrushes on each get rather than stored.
        /// </summary>
        public virtual Brush BackgroundWhenFieldIsActive { get { return PhoneResourceBrushes.PhoneAccentBrushAct; } }

        public virtual Brush BackgroundWhenFieldIsSelected { get { return PhoneResourceBrushes.PhoneAccentBrush; } }

        public virtual Brush ForegroundWhenFieldIsSelected { get { return PhoneResourceBrushes.PhoneTextBoxSelectionForegroundBrush; } }


        public virtual Brush BackgroundWhenFieldIsEnabled { get { return backgroundWhenFieldIsEnabled; } }

        public virtual Brush Foreground { get { return PhoneResourceBrushes.PhoneTextBoxForegroundBrush; } }
        
        public virtual int BoardPixeWidth { get { return boardPixelSize; } }

        
        public virtual int BoardPixelHeight { get { return boardPixelSize; } }
    }
}
