/*
 * Wraps a SiCMenuKey as a position key that XAML can supply as a markup extension, as content, or
 * as a string through the type converter. The key is assigned once and then fixed. IsMatchTo takes
 * a SiCMenuKey or another SiCStepMenuPositionKey as pattern and compares exactly or through
 * SiCMenuKey.Match.
 */
using System;
using System.Windows.Markup;
using System.ComponentModel;


using VelleVan;
using VelleVan.Consts;
using FenraNo.Position;

namespace SiCommonGUI.Controls.StepMenu
{

    [TypeConverter(typeof(SiCPositionGuiKeyConverter<SiCMenuKey, SiCStepMenuPositionKey>))]
    [ContentProperty("Key")]
    public class SiCStepMenuPositionKey : MarkupExtension
        , SiIPositionKey
        , IFormattable
    {
        private SiCMenuKey key;

        public SiCStepMenuPositionKey()
        {
        }

        public SiCStepMenuPositionKey(SiCMenuKey key)
        {
            this.Key = key;
        }

        internal SiCStepMenuPositionKey(SiEMenuTarget target, SiEMenuTargetKind targetKind = SiEMenuTargetKind.Main, String targetId = "")
        {
            this.Key = new SiCMenuKey(target, targetKind, targetId);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The extension yields itself, so the instance written in XAML is the value used.
            return this;
        }

        #region SiIPositionKey Members

        [ConstructorArgument("key")]
        public SiCMenuKey Key
        {
            get
            {
                return this.key;
            }
            set
            {
                // Assigning the current value again, including null to null, does nothing; any
                // other change to a key that is already set throws.
                if (this.key == value)
                {
                    return;
                }

                if (this.key != null)
                {
                    throw new InvalidOperationException("Key is always set. Key can only set one time");
                }

                this.key = value;
            }
        }

        public override string ToString()
        {
            return this.key != null ? this.key.ToString() : base.ToString();
        }

        public bool IsMatchTo(Object patternKey, Boolean compareExact)
        {
            SiCMenuKey patternMenuKey = patternKey as SiCMenuKey;

            if (patternMenuKey == null)
            {
                var patternStepMenuKey = patternKey as SiCStepMenuPositionKey;

                if (patternStepMenuKey != null)
                {
                    patternMenuKey = patternStepMenuKey.Key;
                }
            }

            if (patternMenuKey == null)
            {
                return false;
            }

            if (compareExact)
            {
                return patternMenuKey == this.Key;
            }

            if (this.Key == null)
            {
                return false;
            }


            // In loose mode the pattern decides the match and receives this key as argument; the
            // null check above keeps Match from getting a null key.
            return patternMenuKey.Match(this.Key);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Without a key, both ToString forms fall back to object.ToString.
            return this.key != null ? this.key.ToString(format, formatProvider) : base.ToString();
        }


        #endregion
    }
}
