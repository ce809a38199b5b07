// Stand-in for the Silverlight SDK's System.Windows.Controls.Data.dll: the XAML names this assembly
// for the DataGrid types, which the Silverlight stand-in (WfDemo.Stubs.Silverlight) holds.
using System.Runtime.CompilerServices;
using System.Windows.Controls;

[assembly: TypeForwardedTo(typeof(DataGrid))]
[assembly: TypeForwardedTo(typeof(DataGridTemplateColumn))]
