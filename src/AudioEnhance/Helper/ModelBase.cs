/*
 * Provides property storage for data models that raise change notifications: values are kept in a
 * dictionary keyed by property name instead of in backing fields. Subclass properties pass a
 * lambda such as () => Name to GET and SET, which reduce it to the string "Name" and read or write
 * the dictionary. Each SET raises PropertyChanged for that name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

namespace AudioEnhance.Helper
{
    /// <summary>
    /// 此类代替原来自动生成的类，使用Notify()进行更新
    /// </summary>
    public abstract class ModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// One entry per property name, created on first read or first write.
        /// </summary>
        Dictionary<string, object> cache = new Dictionary<string, object>();
        
        /// <summary>
        /// 通过表达式获取属性值.自动包装成INotifyPropertyChanged的接口形式
        /// </summary>
        /// <typeparam name="T">The Type of the property</typeparam>
        /// <param name="express">The express of get property</param>
        /// <returns>property value</returns>
        protected T GET<T>(Expression<Func<T>> express)
        {
            return GetPropertyValue<T>(GetPropertyName<T>(express));
        }

        /// <summary>
        /// 通过表达式设置属性值.自动包装成INotifyPropertyChanged的接口形式
        /// </summary>
        /// <typeparam name="T">The Type of the property</typeparam>
        /// <param name="express">The express of get property</param>
        /// <param name="obj">Value will be set</param>
        protected void SET<T>(Expression<Func<T>> express, T obj)
        {
            this.SetPropertyValue(GetPropertyName<T>(express), obj);
        }

        protected string GetPropertyName<T>(Expression<Func<T>> express)
        {
            // For a lambda like () => Volume the body is the member access, and its member name
            // becomes the dictionary key.
            MemberExpression body = (MemberExpression)express.Body;
            if (body == null)
            {
                throw new Exception("member Expression");
            }
            return body.Member.Name;
        }
        protected void SetPropertyValue<T>(string propertyName,T obj)
        {
            if (cache.ContainsKey(propertyName))
            {
                // A reference comparison, so boxed value types always count as different and are
                // replaced; either way the notification below still fires.
                if (!object.ReferenceEquals(cache[propertyName],obj))
                {
                    cache[propertyName] = obj;
                }
            }
            else
            {
                cache.Add(propertyName, obj);
            }
            // Raised on every set, including when the new value is the same object as the stored
            // one.
            this.Notify(propertyName);
        }

        protected T GetPropertyValue<T>(string propertyName)
        {
            if (cache.ContainsKey(propertyName))
            {
                // The cast throws when the stored object is not a T, for example when two
                // properties read the same name with different types.
                return (T)cache[propertyName];
            }
            else
            {
                // A first read stores default(T), so later reads find the key and take the cast
                // path above.
                cache.Add(propertyName, default(T));
                return default(T);
            }
        }

        protected void Notify(string propertyName)
        {
            // The name is trimmed before being sent to listeners.
            if(PropertyChanged!=null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName.Trim()));
        }
        
        /// <summary>
        /// 当属性发生改变时
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
