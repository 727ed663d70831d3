// Stand-in for the RIA Services client framework (System.Windows.Ria), which no registry serves.
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace System.Windows.Ria.Data
{
    /// <summary>
    /// The base of a domain context: loads the entities of a domain service through a <see cref="DomainClient"/>.
    /// </summary>
    public abstract class DomainContext : INotifyPropertyChanged
    {
        private readonly DomainClient domainClient;
        private EntityContainer entities;
        private int loadCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="DomainContext"/> class.
        /// </summary>
        /// <param name="domainClient">The <see cref="DomainClient"/> that represents the endpoint.</param>
        protected DomainContext(DomainClient domainClient)
        {
            this.domainClient = domainClient;
        }

        /// <summary>
        /// Raised when <see cref="IsLoading"/> changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the container of the loaded entities.
        /// </summary>
        public EntityContainer Entities
        {
            get
            {
                if (this.entities == null)
                {
                    this.entities = this.CreateEntityContainer();
                }
                return this.entities;
            }
        }

        /// <summary>
        /// Gets whether a load is in progress.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return this.loadCount > 0;
            }
        }

        /// <summary>
        /// Loads the entities of a query and hands them to the callback, on the caller's synchronization context.
        /// </summary>
        public async void Load<T>(EntityQuery<T> query, Action<LoadOperation<T>> callback, object userState) where T : Entity
        {
            this.ChangeLoadCount(1);
            T[] loaded;
            try
            {
                loaded = await this.domainClient.Query(query);
            }
            finally
            {
                this.ChangeLoadCount(-1);
            }
            EntityList<T> list = this.Entities.GetEntityList<T>();
            List<T> entities = new List<T>();
            foreach (T entity in loaded)
            {
                entities.Add(list.Attach(entity));
            }
            callback(new LoadOperation<T>(entities));
        }

        /// <summary>
        /// Creates a query for a domain operation.
        /// </summary>
        protected EntityQuery<T> CreateQuery<T>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where T : Entity
        {
            // The hasSideEffects and isComposable arguments are ignored in this stub, while RIA
            // Services uses them to choose POST over GET and to allow further composition.
            return new EntityQuery<T>(queryName, parameters);
        }

        /// <summary>
        /// Creates the container of the entities.
        /// </summary>
        protected abstract EntityContainer CreateEntityContainer();

        private void ChangeLoadCount(int change)
        {
            Interlocked.Add(ref this.loadCount, change);
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            }
        }
    }

    /// <summary>
    /// A query for a domain operation.
    /// </summary>
    public sealed class EntityQuery<T> where T : Entity
    {
        internal EntityQuery(string queryName, IDictionary<string, object> parameters)
        {
            this.QueryName = queryName;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Gets the name of the domain operation.
        /// </summary>
        public string QueryName { get; private set; }

        /// <summary>
        /// Gets the parameters of the domain operation, or null.
        /// </summary>
        public IDictionary<string, object> Parameters { get; private set; }
    }

    /// <summary>
    /// A finished load.
    /// </summary>
    public sealed class LoadOperation<T> where T : Entity
    {
        internal LoadOperation(IEnumerable<T> entities)
        {
            this.Entities = entities;
        }

        /// <summary>
        /// Gets the entities of this load, as the context holds them.
        /// </summary>
        public IEnumerable<T> Entities { get; private set; }
    }
}
