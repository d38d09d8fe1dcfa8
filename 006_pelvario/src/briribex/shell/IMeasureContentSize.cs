/*
 * Measures content asynchronously, giving a WPF Size when the Task completes.
 */
using System.Threading.Tasks;
using System.Windows;

namespace briribex.shell
{
	internal interface IMeasureContentSize
	{
		Task<Size> MeasureContentSize();
	}
}
