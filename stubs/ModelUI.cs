// Stand-in for the Tekla Open API (Tekla.Structures.Model.UI), so that the program builds and runs
// without Tekla Structures.
using System.Collections;

namespace Tekla.Structures.Model.UI
{
    public class ModelObjectSelector
    {
        // The current selection belongs to the host, so every selector shares it.
        private static ArrayList selection = new ArrayList();

        // Enumerates the selection as it stands now; a later Select does not change it.
        public ModelObjectEnumerator GetSelectedObjects()
        {
            return new ModelObjectEnumerator(new ArrayList(selection));
        }

        public void Select(ArrayList objects)
        {
            selection = new ArrayList(objects);
        }
    }
}
