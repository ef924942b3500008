// Stand-in for TypeSafe (code generator asset): the record types its generated scene and sorting-layer lists use.
namespace TypeSafe
{
    public class Scene
    {
        public Scene(string name, int index)
        {
            this.name = name;
            this.index = index;
        }

        public string name { get; private set; }
        public int index { get; private set; }
    }

    public class SortingLayer
    {
        public SortingLayer(string name, int id)
        {
            this.name = name;
            this.id = id;
        }

        public string name { get; private set; }
        public int id { get; private set; }
    }
}
