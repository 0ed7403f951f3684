using UnityEngine;
using Pathfinding;

namespace Pathfinding {
	/** Interface for path modifiers.
	 * 
	 * \see Pathfinding.Seeker::postProcessPath
	 * \see Pathfinding.Seeker::preProcessPath
	 */
	
	public interface IPathModifier {
		
		/** Order in which the Apply function is called.
		 * Lower values means that it will be executed earlier.
		 * 
		 * \see Apply, PreProcess 
		 */
		int Order {get;}
		
		/** Called for every path request.
		 * \see Seeker.PostProcessPath
		 */
		void Apply ( Path p );
		
		/** Called before searching a path. */
		void PreProcess ( Path p );
	}
}
