/*
 * Defines two leaf AST types for names. Identifier pairs a type string with a name and derives
 * from RangeObject, so it also carries the collapsible and outlining behaviour. SimpleName keeps
 * only a name and derives straight from AstNode. Both forward visits to any children and build
 * DisplayText from their stored strings.
 */
using System;
using ActiproSoftware.SyntaxEditor;

namespace CaltaZa.Ast {
    public class Identifier : RangeObject {
        public Identifier(string _type, string _name, TextRange textRange) :
            this(textRange) {
            type = _type;
            name = _name;
        }

        /// <summary>
        /// Builds the identifier without a text range, leaving the span to the parameterless base
        /// constructor.
        /// </summary>
        public Identifier(string _type, string _name) {
            type = _type;
            name = _name;
        }

        public Identifier() { }

        public Identifier(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.Identifier;
            }
        }

        public string Type {
            get {
                return type;
            }
            set {
                type = value;
            }
        }

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        public override string DisplayText {
            get {
                // Joins type and name with one space, so type "float4" and name "color" give
                // "float4 color"; a null part concatenates as empty and leaves a stray leading or
                // trailing space.
                return type + " " + name;
            }
        }

        protected const byte IdentifierContextIDBase = 5;

        private string type;
        private string name;
    }

    /// <summary>
    /// Derives from AstNode rather than RangeObject, so it has no SetRange and does not implement
    /// the collapsible or outlining interfaces.
    /// </summary>
    public class SimpleName : AstNode {
        public SimpleName(string _name, TextRange textRange) :
            this(textRange) {
            name = _name;
        }

        public SimpleName() { }

        public SimpleName(TextRange textRange) :
            base(textRange) { }

        protected override void AcceptCore(AstVisitor visitor) {
            if (visitor.OnVisiting(this) && base.ChildNodeCount > 0)
                base.AcceptChildren(visitor, base.ChildNodes);
            visitor.OnVisited(this);
        }

        public override HlslNodeType NodeType {
            get {
                return HlslNodeType.SimpleName;
            }
        }

        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }

        protected const byte SimpleNameContextIDBase = 5;

        public override string DisplayText {
            get {
                // Returns the bare name, which is null until the constructor or the Name setter
                // supplies one.
                return name;
            }
        }

        private string name;
    }
}
