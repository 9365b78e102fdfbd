/*
 * Shows the sum of two random single digits and checks the typed answer against the sum shown on
 * the previous render. Page_Load first copies the earlier sum from session into expectedResult and
 * then stores the new one. checkValid must therefore run after Page_Load in the same postback, for
 * example from an event handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Obdanor.Modules.EvmeNix
{
    public partial class MathCaptcha : System.Web.UI.UserControl
    {
        private int? expectedResult;

        /// <summary>
        /// Suffixed with UniqueID, so two captchas on one page keep separate sums.
        /// </summary>
        private string CaptchaSessionKey
        {
            get { return "MathCaptcha_" + UniqueID; }
        }

        public void Page_Load(object sender, EventArgs e)
        {
            // Each operand is between 0 and 9, so the expected sum ranges from 0 to 18.
            Random random = new Random();
            int NumberOne = random.Next(10);
            int NumberTwo = random.Next(10);
            HiddenField1.Value = Label2.Text;
            HiddenField2.Value = Label4.Text;
            // The read must come before the overwrite. Example: if the user saw 3 and 4, the
            // session holds 7; 7 becomes expectedResult while a fresh sum replaces it for the next
            // render.
            expectedResult = Session[CaptchaSessionKey] as int?;
            Session[CaptchaSessionKey] = NumberOne + NumberTwo;
            Label2.Text = NumberOne.ToString();
            Label4.Text = NumberTwo.ToString();
            Label7.Visible = false;
        }
        public bool checkValid()
        {
            // A missing earlier sum, as on a first request or after the session expired, counts as
            // a wrong answer.
            if (!expectedResult.HasValue)
            {
                TextBox1.Text = "";
                Label7.Visible = true;
                return false;
            }
            int result = expectedResult.Value;

            // stays null when the answer is not a number, so it never matches
            int? UserInput=null;
            try
            {
                UserInput = int.Parse(TextBox1.Text);
            }
            catch { }
            // The box is cleared whatever the outcome, so any retry is typed against the newly
            // shown numbers.
            TextBox1.Text = "";
            if (result == UserInput)
            {
                Label7.Visible = false;
                return true;
            }
            else
            {
                Label7.Visible = true;
                return false;
            }
        }
    }
}
