-- The CardShop panel.
CardShopPanel = {}
