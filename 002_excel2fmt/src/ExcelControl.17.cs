using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using excel2fmt.Properties;

namespace excel2fmt
{
    partial class ExcelControl
    {
    }
}
