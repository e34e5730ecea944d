/*
 * Base for bindable view models over one root entity; UpdateFrom stores the entity and its ID
 * before calling InnerUpdateFrom, so subclasses can already read Entity there.
 */
using Pelnenix.VelneVel.DataModel.Contract;
using Prism.Mvvm;

namespace Pelnenix.VelneVel.UIData.Base
{
    public abstract class UiBase<T> : BindableBase where T : IRootEntity
    {
        private int _id;

        protected abstract void InnerUpdateFrom(T entity);

        public T Entity { get; private set; }

        public void UpdateFrom(T entity)
        {
            Entity = entity;
            ID = entity.ID;
            InnerUpdateFrom(entity);
        }

        public int ID
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }
    }
}
