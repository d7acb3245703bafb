using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace _2048.My
{
    [DebuggerNonUserCode(), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed partial class InternalXmlHelper
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        private InternalXmlHelper()
        {
        }

        public static string get_Value(IEnumerable<XElement> source)
        {
            foreach (XElement e in source)
            {
                return e.Value;
            }
            return null;
        }

        public static void set_Value(IEnumerable<XElement> source, string value)
        {
            foreach (XElement e in source)
            {
                e.Value = value;
                break;
            }
        }

        public static string get_AttributeValue(IEnumerable<XElement> source, XName name)
        {
            foreach (XElement e in source)
            {
                return (string)e.Attribute(name);
            }
            return null;
        }

        public static void set_AttributeValue(IEnumerable<XElement> source, XName name, string value)
        {
            foreach (XElement e in source)
            {
                e.SetAttributeValue(name, value);
                break;
            }
        }

        public static string get_AttributeValue(XElement source, XName name)
        {
            return (string)source.Attribute(name);
        }

        public static void set_AttributeValue(XElement source, XName name, string value)
        {
            source.SetAttributeValue(name, value);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static XAttribute CreateAttribute(XName name, object value)
        {
            if (value == null)
                return null;
            return new XAttribute(name, RuntimeHelpers.GetObjectValue(value));
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static XAttribute CreateNamespaceAttribute(XName name, XNamespace ns)
        {
            XAttribute attribute = new XAttribute(name, ns.NamespaceName);
            attribute.AddAnnotation(ns);
            return attribute;
        }

        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class RemoveNamespaceAttributesClosure
        {
            readonly string[] m_inScopePrefixes;
            readonly XNamespace[] m_inScopeNs;
            readonly List<XAttribute> m_attributes;

            [EditorBrowsable(EditorBrowsableState.Never)]
            internal RemoveNamespaceAttributesClosure(string[] inScopePrefixes, XNamespace[] inScopeNs, List<XAttribute> attributes)
            {
                m_inScopePrefixes = inScopePrefixes;
                m_inScopeNs = inScopeNs;
                m_attributes = attributes;
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            internal XElement ProcessXElement(XElement elem)
            {
                return RemoveNamespaceAttributes(m_inScopePrefixes, m_inScopeNs, m_attributes, elem);
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            internal object ProcessObject(object obj)
            {
                XElement e = obj as XElement;
                if (e != null)
                    return RemoveNamespaceAttributes(m_inScopePrefixes, m_inScopeNs, m_attributes, e);
                return obj;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static object RemoveNamespaceAttributes(string[] inScopePrefixes, XNamespace[] inScopeNs, List<XAttribute> attributes, object obj)
        {
            if (obj != null)
            {
                XElement elem = obj as XElement;
                if (elem != null)
                    return RemoveNamespaceAttributes(inScopePrefixes, inScopeNs, attributes, elem);
                System.Collections.IEnumerable coll = obj as System.Collections.IEnumerable;
                if (coll != null)
                    return RemoveNamespaceAttributes(inScopePrefixes, inScopeNs, attributes, coll);
            }
            return obj;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static XElement RemoveNamespaceAttributes(string[] inScopePrefixes, XNamespace[] inScopeNs, List<XAttribute> attributes, XElement e)
        {
            if (e != null)
            {
                for (XAttribute attr = e.FirstAttribute, nextAttr = null; attr != null; attr = nextAttr)
                {
                    nextAttr = attr.NextAttribute;
                    if (attr.IsNamespaceDeclaration)
                    {
                        XNamespace attrNsAnnotation = attr.Annotation<XNamespace>();
                        string attrName = attr.Name.LocalName;
                        if (attrNsAnnotation != null)
                        {
                            if (inScopePrefixes != null && inScopeNs != null)
                            {
                                int i = 0;
                                int nsLen = unchecked(inScopePrefixes.Length - 1);
                                while(i <= nsLen)
                                {
                                    string inScopePrefix = inScopePrefixes[i];
                                    XNamespace inScopeNsAnnot = inScopeNs[i];
                                    if (attrName.Equals(inScopePrefix))
                                    {
                                        if (ReferenceEquals(attrNsAnnotation, inScopeNsAnnot))
                                            attr.Remove();
                                        attr = null;
                                        break;
                                    }
                                    i++;
                                }
                            }
                            if (attr != null)
                            {
                                if (attributes != null)
                                {
                                    int j = 0;
                                    int len = unchecked(attributes.Count - 1);
                                    while(j <= len)
                                    {
                                        XAttribute attribute = attributes[j];
                                        string attrPrefixInScope = attribute.Name.LocalName;
                                        XNamespace nsPrefixIsInScope = attribute.Annotation<XNamespace>();
                                        if (nsPrefixIsInScope != null)
                                        {
                                            if (attrName.Equals(attrPrefixInScope))
                                            {
                                                bool sameNs = ReferenceEquals(attrNsAnnotation, nsPrefixIsInScope);
                                                if (sameNs)
                                                    attr.Remove();
                                                attr = null;
                                                break;
                                            }
                                        }
                                        j++;
                                    }
                                }
                                if (attr != null)
                                {
                                    attr.Remove();
                                    attributes.Add(attr);
                                }
                            }
                        }
                    }
                }
            }
            return e;
        }
    }
}
