/*
 * Builds DevExpress SuperToolTips. The AddSuperToolTip overloads wrap text and an image in a
 * single title item through a private helper and show it at once with the given controller, either
 * at a control or at a point. CreateSuperToolTip returns a tip with a title, content and optional
 * footer for the caller to assign.
 */
using System;
using DevExpress.Utils;
using System.Drawing;
using System.Windows.Forms;

namespace OBROTRA.Windows.Classes
{
    /// <summary>
    /// Classe que criará os tooltip da aplicação
    /// </summary>
    public class ToolTip
    {
        public static void AddSuperToolTip(ToolTipController toolTipInfo, string text, Control control, Image image)
        {
            toolTipInfo.ShowHint(AddSuperToolTip(text, image), control);
        }

        public static void AddSuperToolTip(ToolTipController toolTipInfo, string text, Point position, Image image)
        {
            toolTipInfo.ShowHint(AddSuperToolTip(text, image), position);
        }

        /// <summary>
        /// Shared by both public overloads; the returned arguments ask for the SuperTip tooltip
        /// type so the controller shows the rich tip rather than plain text.
        /// </summary>
        private static ToolTipControllerShowEventArgs AddSuperToolTip(string text, Image image)
        {
            //creating the object
            SuperToolTip superTip = new SuperToolTip();
            ToolTipTitleItem titleItem = new ToolTipTitleItem();

            titleItem.Text = text;

            titleItem.Image = image;
            
            superTip.Items.Add(titleItem);

            return new ToolTipControllerShowEventArgs
            {
                SuperTip = superTip,
                ToolTipType = DevExpress.Utils.ToolTipType.SuperTip
            };
        }

        public static SuperToolTip CreateSuperToolTip(string titleText, string contentText, Image imageTitle, Image imageFooter)
        {
            // Passes an empty footer, so tips from this overload never get a footer or footer
            // image.
            return CreateSuperToolTip(titleText, contentText, String.Empty, imageTitle, imageFooter);
        }

        public static SuperToolTip CreateSuperToolTip(string titleText, string contentText, string footerText, Image imageTitle, Image imageFooter)
        {
            ToolTipController controller = ToolTipController.DefaultController;

            SuperToolTip superTip = new SuperToolTip();
            SuperToolTipSetupArgs setupArgs = new SuperToolTipSetupArgs();

            setupArgs.Title.Text = titleText;
            setupArgs.Title.Image = imageTitle;

            setupArgs.Contents.Text = contentText;

            // The footer and its separator are set only for non-empty footer text; imageFooter is
            // ignored otherwise.
            if (footerText != String.Empty)
            {
                setupArgs.ShowFooterSeparator = true;
                setupArgs.Footer.Text = footerText;
                setupArgs.Footer.Image = imageFooter;
            }

            superTip.Setup(setupArgs);
            // HTML formatting is enabled after setup, so title and content text may carry markup.
            superTip.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;

            return superTip;
        }
    }
}
