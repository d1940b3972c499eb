/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CALSARIO.Library.Controls.Game
{
    public class GameElement
    {
        public GameElement()
        {

        }
    }
}
