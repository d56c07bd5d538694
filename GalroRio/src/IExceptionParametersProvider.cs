/*
 * Contract whose one method returns a List of SExceptionParameter values.
 */
using System.Collections.Generic;

namespace GalroRio {
	public interface IExceptionParametersProvider {
		List<SExceptionParameter> ParametersGet();
	}
}
