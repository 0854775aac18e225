// Stand-in for the Tekla Open API (Tekla.Structures.Model), so that the program builds and runs
// without Tekla Structures. It serves an empty model, as Tekla Structures does with no model open:
// the model name is "", the model holds no objects, and no IFC file is written.
using System.Collections;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Model
    {
        public ModelInfo GetInfo()
        {
            return new ModelInfo();
        }

        public ModelObjectSelector GetModelObjectSelector()
        {
            return new ModelObjectSelector();
        }
    }

    public class ModelInfo
    {
        public string ModelName { get; } = "";
    }

    public class ModelObjectSelector
    {
        // The empty model holds no objects of any type.
        public ModelObjectEnumerator GetAllObjectsWithType(ModelObject.ModelObjectEnum type)
        {
            return new ModelObjectEnumerator(new ArrayList());
        }
    }

    public class ModelObjectEnumerator
    {
        private readonly IEnumerator objects;

        internal ModelObjectEnumerator(ArrayList objects)
        {
            this.objects = objects.GetEnumerator();
        }

        public ModelObject Current
        {
            get { return (ModelObject)objects.Current; }
        }

        public bool MoveNext()
        {
            return objects.MoveNext();
        }
    }

    public abstract class ModelObject
    {
        public enum ModelObjectEnum
        {
            ASSEMBLY
        }

        // The empty model has no report properties: false is returned and the value is left as it was.
        public bool GetReportProperty(string name, ref string value)
        {
            return false;
        }

        public bool GetReportProperty(string name, ref int value)
        {
            return false;
        }

        public bool GetReportProperty(string name, ref double value)
        {
            return false;
        }
    }

    public class Assembly : ModelObject
    {
        // The empty model gives an assembly no parts.
        public ModelObject GetMainPart()
        {
            return null;
        }

        public ArrayList GetSecondaries()
        {
            return new ArrayList();
        }
    }

    public class Part : ModelObject
    {
    }

    // The stand-in runs no component, so its input and attributes are taken and not kept.
    public class ComponentInput
    {
        public void AddOneInputPosition(Point position)
        {
        }
    }

    public class Component
    {
        public Component(ComponentInput input)
        {
        }

        public string Name { get; set; }

        public int Number { get; set; }

        public void SetAttribute(string name, string value)
        {
        }

        public void SetAttribute(string name, int value)
        {
        }

        public bool Insert()
        {
            return true;
        }
    }
}
