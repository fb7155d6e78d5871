/*
 * Registers one shared data service and a set of views, each keyed by a string name, in the Unity
 * container when the module is initialized.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using FICModule.Views;
using FICModule.Services;

namespace FICModule
{
    public class ModuleInit : IModule
    {

        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// The container supplies both dependencies when it builds the module, and the constructor
        /// only stores them.
        /// </summary>
        public ModuleInit(IUnityContainer container, IRegionManager regionManager)
        {
            this._container = container;
            this._regionManager = regionManager;

        }

        public void Initialize()
        {

            // ContainerControlledLifetimeManager makes every resolve of IDataService return the
            // same DataService instance.
            this._container.RegisterType<IDataService, DataService>(new ContainerControlledLifetimeManager());
            // Each view is registered against Object under a name, so it can be resolved by that
            // string alone, and with no lifetime manager given Unity builds a new view per
            // resolve.
            this._container.RegisterType<Object, NewApplicationView>("NewApplicationView");
            this._container.RegisterType<Object, ModificationView>("ModificationView");
            this._container.RegisterType<Object, SplitFICApplicationView>("SplitFICApplicationView");
            this._container.RegisterType<Object, PartialSurrenderApplicationView>("PartialSurrenderApplicationView");
            this._container.RegisterType<Object, DuplicateView>("DuplicateView");
            this._container.RegisterType<Object, RationCardDeactivationView>("RationCardDeactivationView");
            this._container.RegisterType<Object, LPGLinkingView>("LPGLinkingView");
            this._container.RegisterType<Object, RationCardDetailReActivationView>("RationCardDetailReActivationView");
            this._container.RegisterType<Object, NewAnnapurnaCardView>("NewAnnapurnaCardView");
            this._container.RegisterType<Object, RenewalAnnapurnaCardView>("RenewalAnnapurnaCardView");
            this._container.RegisterType<Object, DuplicateAnnapurnaRationCardView>("DuplicateAnnapurnaRationCardView");
            this._container.RegisterType<Object, ModificationAnnapurnaRationCardView>("ModificationAnnapurnaRationCardView");

            this._container.RegisterType<Object, RationCardSuspensionView>("RationCardSuspensionView");
            // This key follows the same pattern as the others: it equals the type name, even
            // without a View suffix.
            this._container.RegisterType<Object, ChangeHeadOfFamily>("ChangeHeadOfFamily");
        }
    }
}
