using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace excel2fmt
{
    partial class ExcelControl
    {
    }
}
