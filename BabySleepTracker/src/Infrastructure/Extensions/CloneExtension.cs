/*
 * Makes a shallow copy by reflection: a new instance of the source's runtime type is created
 * through its parameterless constructor, then every public property with both a public getter and
 * setter is copied as-is, so referenced objects stay shared.
 */
using System;
using System.Reflection;

namespace BabySleepTracker.Infrastructure.Extensions
{
    public static class CloneExtension
    {
        public static T Clone<T>(this T source)
        {
            if (source == null)
                return default(T);

            var type = source.GetType();
            var newClone = (T) Activator.CreateInstance(type);
            var collectionType = type.GetProperties();

            foreach (var param in collectionType)
            {
                var getMethod = param.GetGetMethod();
                var setMethod = param.GetSetMethod();

                if (getMethod is null || setMethod is null) 
                    continue;

                // A property named Item is taken as a list indexer: Count is read and Add is
                // called once per index, filling the copy element by element.
                if (param.Name != "Item")
                {
                    var sourceValue = getMethod.Invoke(source, new object[] {});
                    setMethod.Invoke(newClone, new[] {sourceValue });
                    continue;
                }

                var counter = (int)param.ReflectedType!.GetProperty("Count")!.GetGetMethod()!.Invoke(source, new object[] {})!;
                for (int i = 0; i < counter; i++)
                {
                    var value = param.GetGetMethod()!.Invoke(source, new object[] {i});
                    param.ReflectedType.GetMethod("Add")!.Invoke(newClone, new [] {value});
                }
            }

            return newClone;
        }
    }
}
