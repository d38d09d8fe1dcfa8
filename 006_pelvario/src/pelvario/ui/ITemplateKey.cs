/*
 * Maps any object to the key of the template to use for it.
 */
namespace pelvario.ui
{
    public interface ITemplateKey
    {
        object get_template_key(object obj);
    }
}
