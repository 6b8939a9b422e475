/*
 * Accumulates SQL text in a StringBuilder and puts a blank line after each statement or variable
 * declaration. GetSQL returns everything appended so far without clearing it.
 */
using System.Text;

namespace FSLib.Web.SqlHelper.SQLBuilder
{
    public class MultiSQLBuilder
    {
        private StringBuilder sb = new StringBuilder();

        public MultiSQLBuilder()
        { }

        public void AppendSQL(string SQL)
        {
            sb.AppendLine(SQL);
            sb.AppendLine();
        }

        public void AppendVarDeclare(string VarName)
        {
            sb.AppendLine(string.Format("Declare @{0}", VarName));
            sb.AppendLine();
        }

        public string GetSQL()
        {
            return sb.ToString();
        }
    }
}
