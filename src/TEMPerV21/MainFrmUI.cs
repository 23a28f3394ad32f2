/*
 * Declares delegate types for methods that update a checkbox or a label with report counts.
 */
namespace TEMPerV21
{
    using System.Windows.Forms;

    public delegate void ChangContrl(CheckBox ch, bool bl);

    public delegate void changeUIValue(Label lblTxt, int sentReports, int failedReports, string msg);
}
