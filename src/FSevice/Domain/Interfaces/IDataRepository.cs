using System.Collections.Generic;
using System.Dynamic;

namespace FSevice.Domain.Interfaces
{
    //Define el contrato de persistencia
    public interface IDataRepository
    {
        /// <summary>
        /// Each shift comes back as an ExpandoObject, so callers read fields by name at runtime.
        /// </summary>
        List<ExpandoObject> getTurnos();
    }
}
