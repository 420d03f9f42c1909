/*
 * Holds the shared list of saved views, kept sorted by name; each view is a named list of layer
 * paths. Views re-sorts itself in ascending name order on every Add through ViewsNameSort, and
 * XMLViews fills it and saves it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZenlaTo.Lib
{
    public class Views : ArrayList
    {
        private static Views _ZenlaToViews;

        /// <summary>
        /// The list is created on the first call, and every caller gets the same one.
        /// </summary>
        public static Views GetInstance()
        {
            if (_ZenlaToViews == null)
            {
                _ZenlaToViews = new Views();
            }

            return _ZenlaToViews;

        }

        /// <summary>
        /// Returns null, through 'as', for an item that is not a View.
        /// </summary>
        public new View this[int index]
        {
            get { return base[index] as View; }
        }

        /// <summary>
        /// Collects layer paths from every view with this exact name, so views sharing a name are
        /// merged; an unknown name gives an empty list.
        /// </summary>
        public ArrayList GetLayersForView(string viewName)
        {
            ArrayList layers = new ArrayList();
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name.Equals(viewName))
                {
                    for (int j = 0; j < this[i].Count; j++)
                    {
                        layers.Add(this[i][j].Path);
                    }
                }
            }

            return layers;
        }

        /// <summary>
        /// Appends, then sorts ascending by name. ViewsNameSort casts both items to View, so once
        /// there is anything to compare, a non-View item throws InvalidCastException.
        /// </summary>
        public override int Add(object value)
        {
            int index = base.Add(value);
            base.Sort(new ViewsNameSort(false));
            // The view's index after the sort, not where it was appended.
            return base.IndexOf(value);
        }

    }

    public class ViewsNameSort : IComparer
    {
        private bool _Descending = true;

        public ViewsNameSort(bool descending)
        {
            _Descending = descending;
        }

        /// <summary>
        /// Orders by string.CompareTo on Name, and descending swaps the operands: "Alpha" comes
        /// before "Beta" ascending and after it descending.
        /// </summary>
        int IComparer.Compare(Object x, Object y)
        {
            if (_Descending)
                return ((View)y).Name.CompareTo(((View)x).Name);
            else
                return ((View)x).Name.CompareTo(((View)y).Name);
        }

    }


    public class View : ArrayList
    {
        public string Name = "";

        public View() {}

        public View(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Returns null for an item that is not a Layer.
        /// </summary>
        public new Layer this[int index]
        {
            get { return base[index] as Layer; }
        }

    }

    public class Layer
    {
        public string Path = "";

        public Layer(){}

        public Layer(string path)
        {
            Path = path;
        }

    }

}
