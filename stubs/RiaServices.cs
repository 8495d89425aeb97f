// Stands in for the WCF RIA Services client (2009 preview), over HTTP.
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Windows.Browser;

namespace System.Windows.Ria
{
    public abstract class RiaContextBase
    {
        protected RiaContextBase() => Current = this;

        public static RiaContextBase Current { get; private set; }
    }
}

namespace System.Windows.Ria.Data
{
    public enum EntityListOperations
    {
        All
    }

    [DataContract]
    public abstract class Entity : INotifyPropertyChanged
    {
        internal object Key;
        internal bool Changed;
        internal bool Deleted;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object GetIdentity();

        internal void Accept()
        {
            this.Key = this.GetIdentity();
            this.Changed = false;
        }

        protected void ValidateProperty(string propertyName, object value) => Validator.ValidateProperty(value, new ValidationContext(this) { MemberName = propertyName });

        protected void RaiseDataMemberChanging(string propertyName) => this.Changed = true;

        protected void RaiseDataMemberChanged(string propertyName) => this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public sealed class EntityList<T> : IEnumerable<T> where T : Entity
    {
        internal List<Entity> Items;

        public void Add(T entity) => this.Items.Add(entity);

        public void Remove(T entity)
        {
            if (entity.Key == null)
                this.Items.Remove(entity);
            entity.Deleted = true;
        }

        public IEnumerator<T> GetEnumerator() => this.Items.OfType<T>().Where(e => !e.Deleted).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }

    public abstract class EntityContainer
    {
        internal readonly List<Entity> Items = new();
        private readonly Dictionary<Type, object> lists = new();

        /// <summary>
        /// supportedOperations is ignored, so every list accepts Add and Remove, unlike RIA
        /// Services, which refuses operations a list was not created to support.
        /// </summary>
        protected void CreateEntityList<T>(EntityListOperations supportedOperations) where T : Entity => this.lists[typeof(T)] = new EntityList<T> { Items = this.Items };

        public EntityList<T> GetEntityList<T>() where T : Entity => (EntityList<T>)this.lists[typeof(T)];
    }

    public sealed class EntityQuery<T>
    {
        internal string QueryName;
    }

    public sealed class LoadOperation
    {
        public event EventHandler Completed;

        internal void OnCompleted() => this.Completed?.Invoke(this, EventArgs.Empty);
    }

    public abstract class DomainClient
    {
        internal abstract Stream Send(string operation, string changeSet);
    }

    public class HttpDomainClient : DomainClient
    {
        private static readonly HttpClient Client = new();
        private readonly Uri serviceUri;

        public HttpDomainClient(Uri serviceUri) => this.serviceUri = serviceUri;

        internal override Stream Send(string operation, string changeSet)
        {
            var request = new HttpRequestMessage(changeSet == null ? HttpMethod.Get : HttpMethod.Post, new Uri(new Uri(HtmlPage.DocumentUri, this.serviceUri), operation));
            request.Content = changeSet == null ? null : new StringContent(changeSet);
            return Client.Send(request).EnsureSuccessStatusCode().Content.ReadAsStream();
        }
    }

    public abstract class DomainContext
    {
        private readonly DomainClient domainClient;
        private EntityContainer entities;

        protected DomainContext(DomainClient domainClient) => this.domainClient = domainClient;

        public EntityContainer Entities => this.entities ??= this.CreateEntityContainer();

        protected abstract EntityContainer CreateEntityContainer();

        /// <summary>
        /// The parameters and flags are dropped in this stub, so the query name alone picks the GET
        /// request, unlike RIA Services, which sends the parameters with the query.
        /// </summary>
        protected EntityQuery<T> CreateQuery<T>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) => new EntityQuery<T> { QueryName = queryName };

        public LoadOperation Load<T>(EntityQuery<T> query) where T : Entity
        {
            var operation = new LoadOperation();
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var list = this.Entities.GetEntityList<T>();
                var loaded = (T[])new DataContractJsonSerializer(typeof(T[])).ReadObject(this.domainClient.Send(query.QueryName, null));
                foreach (var entity in loaded.Where(e => !list.Any(i => Equals(i.GetIdentity(), e.GetIdentity()))))
                {
                    entity.Accept();
                    list.Add(entity);
                }

                operation.OnCompleted();
            });
            return operation;
        }

        public void SubmitChanges()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() =>
            {
                var items = this.Entities.Items;
                var changes = items.Where(e => e.Key == null || e.Changed || e.Deleted).Select(e => "{\"Key\":" + Json(e.Key) + ",\"Entity\":" + Json(e.Deleted ? null : e) + "}");
                this.domainClient.Send("SubmitChanges", "[" + string.Join(",", changes) + "]");
                items.RemoveAll(e => e.Deleted);
                items.ForEach(e => e.Accept());
            });
        }

        private static string Json(object value)
        {
            var stream = new MemoryStream();
            new DataContractJsonSerializer(value?.GetType() ?? typeof(object)).WriteObject(stream, value);
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}
