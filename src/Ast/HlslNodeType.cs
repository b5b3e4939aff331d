/*
 * Names the node kinds that the AST classes report through their NodeType property, so code can
 * branch on a node's kind without testing its class.
 */
namespace CaltaZa.Ast {
    /// <summary>
    /// Values are implicit and run from 0 in declaration order, so CompilationUnit is 0 and
    /// SimpleName is 42; inserting or reordering a member renumbers every member after it.
    /// </summary>
    public enum HlslNodeType {
        CompilationUnit,
        RangeObject,
        Function,
        Statement,
        Root,
        SamplerDeclare,
        BlendStateDeclare,
        DepthStencilDeclare,
        RasterizerDeclare,
        SamplerFilter,
        SamplerAddress,
        SamplerComparisonFunc,
        BlendState_Blend,
        BlendState_BlendOp,
        DepthStencilState_CompFunc,
        DepthStencilState_StencilOp,
        RasterizerState_FillMode,
        RasterizerState_CullMode,
        BooleanValue,
        FunctionSemantics,
        Float4x4Semantics,
        Float4Semantics,
        Float2Semantics,
        FloatSemantics,
        TextureSemantics,
        BooleanSemantics,
        Annotation,
        AnnotationItem,
        ObjectFunction,
        Member,
        StructDeclare,
        TechniqueDeclare,
        PassDeclare,
        StateGroup,
        ShaderState,
        CompileShader,
        Parameter,
        VariantItem,
        Constant,
        IntegerConstant,
        FloatingConstant,
        Identifier,
        SimpleName
    }
}
