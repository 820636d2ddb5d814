using System;
using System.Linq;

namespace BraviDor.Data.BusinessObjects
{
    /// <summary>
    /// This is the base class that should be used to define a list of 
    /// dependable objects. Most of the uses
    /// for this class will be similar to those of the normal generic 
    /// List class.
    /// </summary>
    /// <typeparam name="T">
    /// Type of business objects list.
    /// </typeparam>
    /// <typeparam name="B">
    /// Type of business object.
    /// </typeparam>
    [Serializable()]
    public abstract class DependablesList<T, B> : BusinessListBase<B>, IChild where T : DependablesList<T, B> where B : DependableObject<B>
    {
        /// <summary>
        /// Items added to a list built this way get a null parent until SetParent is called.
        /// </summary>
        protected DependablesList()
        {
            Parent = null;
        }

        protected DependablesList(IParent parent)
        {
            Parent = parent;
        }

        protected IParent Parent { get; set; }





        /// <summary>
        /// Returns null (default) when no item has that id; with duplicate ids, the first one wins.
        /// </summary>
        public B GetItem(Guid itemId)
        {
            return this.FirstOrDefault(i => i.Id == itemId);
        }



        #region Cloning

        /// <summary>
        /// Clones lowest level, Clones List which holds dependable business objects. Returns clone.
        /// </summary>
        /// <returns>
        /// Clone of this list.
        /// </returns>
        public T Clone(IParent parent)
        {
            // The clone is reparented, so the copied items do not point at the original parent.
            var result = (T)GetClone();
            result.SetParent(parent);
            return result;
        }


        protected override object GetClone()
        {
            // The nonPublic flag allows a protected parameterless constructor; without one the
            // call throws. Items are cloned one by one, which rebuilds their validation rules.
            T? dependablesList = (T?)Activator.CreateInstance(GetType(), true);
            ForEach(d => dependablesList.Add(d.Clone()));
            return dependablesList;
        }

        #endregion

        /// <summary>
        /// Sets parent of this dependables list. All dependables of this list will have same parent.
        /// </summary>
        /// <param name="parent">Our parent.</param>
        public void SetParent(IParent parent)
        {
            // The list's parent is updated first, so later Adds use the new parent too.
            Parent = parent;
            ForEach(c => c.SetParent(parent));
        }

        /// <summary>
        /// Hides List.Add so that each item is given the list's parent. Calls made through
        /// List&lt;B&gt; or AddRange skip this.
        /// </summary>
        public void Add(B dependable)
        {
            BeforeAdding(dependable);
            base.Add(dependable);
        }

        /// <summary>
        /// Override this to check or adjust an item before it is stored; the base only assigns the
        /// parent.
        /// </summary>
        protected virtual void BeforeAdding(B dependable)
        {
            dependable.SetParent(Parent);
        }
    }
}
