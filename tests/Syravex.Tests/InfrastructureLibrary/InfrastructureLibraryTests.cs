/*
 * Covers three infrastructure services. The entity translator service picks a registered
 * translator by type pair and throws when there is no translator or no direction. The action
 * catalog runs an action only when its conditions allow it. The base tree view service indexes
 * nodes by key and dispatches double clicks by node kind. Each test builds its own service, so no
 * state is shared between tests.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
using Syravex.Video.Modules.Infrastructure.Library.Services;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Xunit;

namespace Syravex.Tests.InfrastructureLibrary
{
    /// <summary>
    /// The service-side type is an interface. A translator declared for it must still be found when
    /// a concrete PersonRecord is passed in.
    /// </summary>
    public interface IPersonRecord { string Id { get; } string Name { get; } }

    public class PersonRecord : IPersonRecord
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class Person
    {
        public string Id;
        public string Name;
    }

    /// <summary>Both directions, declared for the back-end interface as the modules do.</summary>
    public class PersonTranslator : EntityMapperTranslator<Person, IPersonRecord>
    {
        /// <summary>
        /// Builds a new record with both fields copied.
        /// </summary>
        protected override IPersonRecord BusinessToService(IEntityTranslatorService service, Person value)
        {
            return new PersonRecord { Id = value.Id, Name = value.Name };
        }

        protected override Person ServiceToBusiness(IEntityTranslatorService service, IPersonRecord value)
        {
            return new Person { Id = value.Id, Name = value.Name };
        }
    }

    /// <summary>One direction only, like the modules' read-only translators.</summary>
    public class PersonReadTranslator : EntityMapperTranslator<Person, PersonRecord>
    {
        /// <summary>
        /// Only the service-to-business direction is overridden, and only Id is copied, so Name is
        /// dropped.
        /// </summary>
        protected override Person ServiceToBusiness(IEntityTranslatorService service, PersonRecord value)
        {
            return new Person { Id = value.Id };
        }
    }

    public class EntityTranslatorTests
    {
        [Fact]
        public void RoundTripThroughTheServiceFindsTheTranslatorOfTheInterface()
        {
            EntityTranslatorService service = new EntityTranslatorService();
            service.RegisterEntityTranslator(new PersonTranslator());

            // A concrete PersonRecord goes in, and the service still finds the translator
            // registered for IPersonRecord.
            Person person = service.Translate<Person>(new PersonRecord { Id = "7", Name = "Ann" });
            IPersonRecord back = service.Translate<IPersonRecord>(person);

            Assert.Equal("7", back.Id);
            Assert.Equal("Ann", back.Name);
            Assert.True(service.CanTranslate<IPersonRecord, Person>());
        }

        [Fact]
        public void MissingDirectionOrTranslatorThrows()
        {
            EntityTranslatorService service = new EntityTranslatorService();
            service.RegisterEntityTranslator(new PersonReadTranslator());

            Assert.Equal("1", service.Translate<Person>(new PersonRecord { Id = "1" }).Id);
            // The translator exists but has no business-to-service direction, so this direction
            // throws.
            Assert.Throws<EntityTranslatorException>(() => service.Translate<PersonRecord>(new Person()));
            // No translator handles string at all, and this also throws EntityTranslatorException.
            Assert.Throws<EntityTranslatorException>(() => service.Translate<string>(new Person()));
            Assert.False(service.CanTranslate(typeof(string), typeof(Person)));
        }
    }

    public class ActionCatalogServiceTests
    {
        /// <summary>
        /// Allow starts as false, so a new condition vetoes the action.
        /// </summary>
        private class Condition : IActionCondition
        {
            public bool Allow;
            public bool CanExecute(string action, WorkItem context, object caller, object target) { return Allow; }
        }

        [Fact]
        public void AConditionVetoesTheAction()
        {
            ActionCatalogService catalog = new ActionCatalogService();
            Condition condition = new Condition();
            int runs = 0;
            catalog.RegisterActionImplementation("Export", delegate { runs++; });
            catalog.RegisterSpecificCondition("Export", condition);

            // A vetoed Execute skips the implementation without throwing, so runs stays 0.
            catalog.Execute("Export", null, this, null);
            Assert.Equal(0, runs);
            Assert.False(catalog.CanExecute("Export"));

            condition.Allow = true;
            catalog.Execute("Export", null, this, null);
            Assert.Equal(1, runs);
            // An action with no conditions registered is allowed.
            Assert.True(catalog.CanExecute("Other"));
        }
    }

    public class BaseTreeViewServiceTests
    {
        /// <summary>
        /// Exposes the protected Add and OnItemDoubleClicked so the test can drive them.
        /// </summary>
        private class TreeService : BaseTreeViewService
        {
            public NGTree Tree;
            public string DoubleClicked;

            /// <summary>
            /// Builds the tree and hands it to the base Init, which the service works on from then
            /// on.
            /// </summary>
            protected override void Init()
            {
                Tree = new NGTree();
                Init(Tree);
            }

            protected override void OnSingleItemDoubleClicked(NGTreeNode node) { DoubleClicked = "single:" + node.Key; }
            protected override void OnGroupItemDoubleClicked(NGTreeNode node) { DoubleClicked = "group:" + node.Key; }

            public void Collect(NGTreeNode node, List<IDisplayable> list) { Add(node, list); }
            public void DoubleClick(NGTreeNode node) { OnItemDoubleClicked(node); }
        }

        [Fact]
        public void NodesAreIndexedByKeyAndDispatchedByKind()
        {
            // The skin is loaded before any tree control is built.
            Syravex.Tests.InfrastructureUI.SkinLoad.Ensure();
            TreeService service = new TreeService();
            service.WorkItem = new WorkItem();

            DisplayableReviewObject camera = new DisplayableReviewObject();
            ReviewTreeNode<DisplayableReviewObject> cameraNode = new ReviewTreeNode<DisplayableReviewObject>("cam1", camera, "Camera 1");
            ReviewGroupTreeNode group = new ReviewGroupTreeNode("cameras", "Cameras");
            group.Nodes.Add(cameraNode);
            // A null parent adds the group at the top level, and its child is indexed as well, as
            // the next lookup shows.
            service.Add(null, new NGTreeNode[] { group }, false);

            Assert.Same(cameraNode, service.GetNodeByKey("cam1"));
            Assert.True(service.ContainsIndex("cameras"));

            List<IDisplayable> list = new List<IDisplayable>();
            service.Collect(cameraNode, list);
            // Adding the same node a second time leaves one entry in the list, not two.
            service.Collect(cameraNode, list);
            Assert.Equal(new IDisplayable[] { camera }, list);

            service.DoubleClick(group);
            Assert.Equal("group:cameras", service.DoubleClicked);
            service.DoubleClick(cameraNode);
            Assert.Equal("single:cam1", service.DoubleClicked);

            // Removing the group also drops the index of its child and leaves no top-level nodes.
            service.Remove(group);
            Assert.False(service.ContainsIndex("cam1"));
            Assert.Empty(service.Nodes);
        }
    }
}
