/*
 * Exposes a key object that an item carries for template lookup.
 */
using System.Windows;

namespace pelvario.ui
{
    public interface IHaveTemplateKey
    {
        object TemplateKey { get; }
    }
}
