// Stand-in for the RIA Services client framework (System.Windows.Ria), which no registry serves.
using System.Collections;
using System.Collections.Generic;

namespace System.Windows.Ria.Data
{
    /// <summary>
    /// The operations that an <see cref="EntityList{T}"/> allows.
    /// </summary>
    public enum EntityListOperations
    {
        /// <summary>
        /// Add, edit and remove.
        /// </summary>
        All
    }

    /// <summary>
    /// Holds an <see cref="EntityList{T}"/> for each entity type of a domain context.
    /// </summary>
    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, object> entityLists = new Dictionary<Type, object>();

        /// <summary>
        /// Gets the list of the loaded entities of a type.
        /// </summary>
        public EntityList<T> GetEntityList<T>() where T : Entity
        {
            return (EntityList<T>)this.entityLists[typeof(T)];
        }

        /// <summary>
        /// Creates the list of an entity type.
        /// </summary>
        protected void CreateEntityList<T>(EntityListOperations operations) where T : Entity
        {
            // The operations argument is ignored in this stub, while RIA Services uses it to limit
            // which of add, edit and remove the list allows.
            this.entityLists.Add(typeof(T), new EntityList<T>());
        }
    }

    /// <summary>
    /// The loaded entities of a type, each once by its identity.
    /// </summary>
    public sealed class EntityList<T> : IEnumerable<T> where T : Entity
    {
        private readonly List<T> entities = new List<T>();

        /// <summary>
        /// Returns an enumerator over the entities.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return this.entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        internal T Attach(T entity)
        {
            object identity = entity.GetIdentity();
            T held = this.entities.Find(candidate => candidate.GetIdentity().Equals(identity));
            if (held != null)
            {
                return held;
            }
            this.entities.Add(entity);
            return entity;
        }
    }
}
