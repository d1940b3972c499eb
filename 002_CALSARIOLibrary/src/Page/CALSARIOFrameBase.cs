/*
 * Application frame derived from the toolkit's TransitionFrame, so page navigation gets the
 * toolkit transitions; its overrides only pass through to the base.
 */
using Microsoft.Phone.Controls;
using System.Windows;

namespace CALSARIO.Library.Page
{
    public class CALSARIOFrameBase : TransitionFrame
    {
        #region Konstruktoren

        /// <summary>
        /// Erstellt einen neuen Frame für einen Silverlight für Windows Phone
        /// Anwendung.
        /// </summary>
        public CALSARIOFrameBase()
        {
        }

        /// <summary>
        /// Forwarding to the base keeps the frame's content-change handling intact.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }
        #endregion
    }
}
