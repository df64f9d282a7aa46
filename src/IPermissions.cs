/*
 * Contract for an asynchronous permission request by name that answers true or false.
 */
using System.Threading.Tasks;

namespace GardeRel
{
    public interface IPermissions
    {
        Task<bool> PermissionMethod(string permission);
    }
}
