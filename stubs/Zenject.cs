// Stand-in for Zenject (no package of it is served): a small working replacement with what the game uses:
// [Inject(Id)], MonoInstaller, DiContainer.Bind<T>().WithId(id).FromInstance(x), and SceneContext, which
// runs its installers before the other scripts of its scene wake, then fills their [Inject] members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }

    public class DiContainer
    {
        //（类型, Id）→ 实例
        internal readonly Dictionary<(Type, object), object> bindings = new Dictionary<(Type, object), object>();

        public Binder<T> Bind<T>()
        {
            return new Binder<T>(this);
        }
    }

    public class Binder<T>
    {
        readonly DiContainer container;
        object id;

        internal Binder(DiContainer container)
        {
            this.container = container;
        }

        public Binder<T> WithId(object id)
        {
            this.id = id;
            return this;
        }

        public void FromInstance(T instance)
        {
            // A second binding of the same type and id replaces the first, where Zenject keeps
            // both and cannot resolve a single one.
            container.bindings[(typeof(T), id)] = instance;
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }

        public abstract void InstallBindings();
    }

    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        //运行安装器，再给场景里脚本的 [Inject] 字段和属性赋值
        void Awake()
        {
            DiContainer container = new DiContainer();
            foreach (MonoInstaller installer in Installers)
            {
                installer.Container = container;
                installer.InstallBindings();
            }
            foreach (MonoBehaviour script in GameObject.world.SelectMany(go => go.components.OfType<MonoBehaviour>()))
            {
                foreach (MemberInfo member in script.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    InjectAttribute inject = member.GetCustomAttribute<InjectAttribute>();
                    if (member is FieldInfo field && inject != null)
                    {
                        // A member without a binding throws KeyNotFoundException here, unlike
                        // Zenject's own resolve error.
                        field.SetValue(script, container.bindings[(field.FieldType, inject.Id)]);
                    }
                    else if (member is PropertyInfo property && inject != null)
                    {
                        property.SetValue(script, container.bindings[(property.PropertyType, inject.Id)]);
                    }
                }
            }
        }
    }
}
