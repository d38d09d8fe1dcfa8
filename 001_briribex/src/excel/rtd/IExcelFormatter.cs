/*
 * Lets a result build its own 2-D Excel array, optionally with headers.
 */
namespace briribex.excel.rtd
{
    interface IExcelFormatter
    {
        object[,] format(bool include_headers = false);
    }
}
