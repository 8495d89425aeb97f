using System;
using System.Linq;
using System.Windows.Ria.Data;

namespace WebApplication1
{
    /// <summary>
    /// The parameterless constructor uses a relative service URI, resolved against the
    /// application's location.
    /// </summary>
    public sealed class MyDataBaseDomainContext : DomainContext
    {
       /// <summary>
       /// Initializes a new instance of the <see cref="MyDataBaseDomainContext" /> class.
       /// </summary>
        public MyDataBaseDomainContext()
            : this(new HttpDomainClient(new Uri("DataService.axd/WebApplication1-MyDataBaseDomainService/", UriKind.Relative)))
        {
        }
        
       /// <summary>
       /// Initializes a new instance of the <see cref="MyDataBaseDomainContext" /> class.
       /// </summary>
       /// <param name="serviceUri">The service URI.</param>
        public MyDataBaseDomainContext(Uri serviceUri)
            : this(new HttpDomainClient(serviceUri))
        {
        }
        
       /// <summary>
       /// Initializes a new instance of the <see cref="MyDataBaseDomainContext" /> class.
       /// </summary>
       /// <param name="domainClient">The <see cref="DomainClient"/> instance to be used by the <see cref="DomainContext"/> instance to invoke service operations.</param>
        public MyDataBaseDomainContext(DomainClient domainClient)
            : base(domainClient)
        {
        }

        /// <summary>
        /// Gets the <see cref="MyTable"/> entities group.
        /// </summary>
        public EntityList<MyTable> MyTables
        {
            get
            {
                // This lookup relies on MyTable being registered in the container built by
                // CreateEntityContainer.
                return this.Entities.GetEntityList<MyTable>();
            }
        }


        /// <summary>
        /// Gets the 'MyTables' query.
        /// </summary>
        /// <returns>The query instance.</returns>
        public EntityQuery<MyTable> GetMyTablesQuery()
        {
            // "GetMyTables" must match the query operation name on the service; null means the
            // query sends no parameters.
            return base.CreateQuery<MyTable>("GetMyTables", null, false, true);
        }

        /// <summary>
        /// Creates the entity container for the domain context.
        /// </summary>
        /// <returns>The entity container.</returns>
        protected override EntityContainer CreateEntityContainer()
        {
            return new MyDataBaseDomainContextEntityContainer();
        }

        /// <summary>
        /// Represents the entity container for the domain context.
        /// </summary>
        internal sealed class MyDataBaseDomainContextEntityContainer : EntityContainer
        {
            
            public MyDataBaseDomainContextEntityContainer()
            {
                // All operations are allowed, so MyDataContext can add and remove entities here
                // and SubmitChanges can send them.
                this.CreateEntityList<MyTable>(EntityListOperations.All);
            }
        }
    }
}
