/*
 * Shared helper contract that executes a given base command asynchronously with a parameter.
 */
using System.Threading.Tasks;

using AlneNex.License.ErrorTemplate;
using AlneNex.Licensing.UI.Services;

namespace AlneNex.Licensing.UI.Commands;

public interface IBaseCommandHelper
{
    Task ExecuteAsync(IBaseCommand baseCommand, object parameter);
}
